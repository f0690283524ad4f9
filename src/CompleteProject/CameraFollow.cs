/*
 * Keeps the camera trailing a target transform at a fixed offset, with its x clamped between two
 * optional marker objects, and draws an immediate-mode GUI over the view: a full-screen overlay
 * texture, left, right and up touch buttons, a refresh button, three character icons and a helm
 * button. Start captures the offset and lays out every rect, placing the buttons off-screen so
 * Update can slide them into their resting positions; hideButtons later slides them back out.
 * Update polls touches into the public buttonLeftTouch, buttonUpTouch and buttonRightTouch flags
 * using the same rects OnGUI draws. ShowCarButton and HideCarButton set the car that the helm
 * button swaps the target to and from, while the icons choose which of the three player objects is
 * the enabled, "Player"-tagged target.
 */
using UnityEngine;

namespace CompleteProject
{
    public class CameraFollow : MonoBehaviour
    {
        /// <summary>
        /// Multiplied by Time.deltaTime to give the Lerp fraction in FixedUpdate; e.g. 5 with a
        /// 0.02 s step moves the camera 10% of the remaining distance each step.
        /// </summary>
        public float smoothing = 5f;
        /// <summary>
        /// Tag given to the "collider" child of each character that is not selected, so that only
        /// the selected one carries the "Player" tag.
        /// </summary>
        const string PLAYER_DISABLED = "PlayerDisabled";
        public Transform target;
        /// <summary>
        /// Holds the player transform while the camera follows the car, so the second helm press
        /// can reactivate it and make it the target again.
        /// </summary>
        public Transform beforeTarget;
        public GameObject cameraMaxLeft, cameraMaxRight;
        /// <summary>
        /// Defaults are wide enough to act as no clamp when a marker object is not assigned.
        /// </summary>
        float minX = -1000000, maxX = 1000000;

        Vector3 offset;

        /// <summary>
        /// Mirrors the horizontal offset so the camera sits on the other side of the target;
        /// calling it twice restores the original offset.
        /// </summary>
        public void switchDirection()
        {
            offset.x *= -1;
        }

        /// <summary>
        /// Public gate on the helm button, cleared by the hide animation in Update.
        /// </summary>
        public bool everyShowHelmActive = true;

        void Start()
        {
            // The offset is taken once from the scene placement, so target must already be
            // assigned when Start runs.
            offset = transform.position - target.position;

            if (cameraMaxLeft != null)
            {
                minX = cameraMaxLeft.transform.position.x;
            }
            if (cameraMaxRight != null)
            {
                maxX = cameraMaxRight.transform.position.x;
            }

            float width = Screen.width;
            float height = Screen.height;

            float halfWidth = width / 2f;
            float wH = 130;


            float coef = 2.58f;
            // The buttons start off-screen so Update can slide them in: left at x = -400, right at
            // x = -207, up and refresh beyond the right edge at width + 96 and width + 77. Each is
            // 335.4 by 130, and the bottom buttons sit 84 or 93 pixels above the bottom edge.
            posButtonLeft = new Rect(-1 * 200f - 200, height - 74 - 10, wH * coef, wH);
            posButtonRight = new Rect(-1 * 200f + 200 - 200 - 7, height - 74 - 10, wH * coef, wH);
            posButtonUp = new Rect(width - 200 - 4 + 300, height - 83 - 10, wH * coef, wH);
            posButtonRefresh = new Rect(width - 200 - 23 + 300, 10, wH * coef, wH);

            // Resting x positions: left at 10, right one button width (335.4) further on, and up
            // and refresh 10 pixels in from the right edge.
            _posButtonLeft = 10;
            _posButtonRight = wH * coef;
            _posButtonUp = width - 10 - wH * coef;
            _posButtonRefresh = width - 10 - wH * coef;

            posPlaneCamera = new Rect(0, 0, width, height);


            float iconSize = 100;
            float betweenIcons = 20;
            // The icons start one icon height above the top (y = -100) and Update slides them down
            // to playersButtonPosMax (20).
            playersButtonPosCurrent =  -iconSize;
            // Three 100-pixel icons centred with 20-pixel gaps; on an 800-wide screen their x
            // values are 230, 350 and 470.
            beer_iconRect = new Rect(halfWidth - iconSize - (iconSize/2) - betweenIcons, playersButtonPosCurrent, iconSize, iconSize);
            bunny_iconRect = new Rect(halfWidth - (iconSize / 2), playersButtonPosCurrent, iconSize, iconSize);
            elepant_iconRect = new Rect(halfWidth + (iconSize / 2) + betweenIcons, playersButtonPosCurrent, iconSize, iconSize);

            float helmSize = iconSize * 2;
            // A 200-pixel square, 20 pixels in from the right edge and centred vertically.
            helmRect = new Rect(width - helmSize - 20, height / 2 - helmSize / 2, helmSize, helmSize);
        }

        /// <summary>
        /// Needs an endLevel component on this same GameObject; it sets reloadLevel and enables the
        /// component.
        /// </summary>
        public void RefreshLevel()
        {
            endLevel newLevelObj = gameObject.GetComponent<endLevel>();
            newLevelObj.reloadLevel = true;
            newLevelObj.enabled = true;
        }

        private Rect posButtonLeft, posButtonUp, posButtonRight, posButtonRefresh;
        public Texture2D buttonLeft, buttonUp, buttonRight, buttonRefresh;
        /// <summary>
        /// True until every button and icon has reached its resting position, and hideButtons has
        /// no effect while it is set.
        /// </summary>
        private bool startAnimButtons = true;
        private float _posButtonLeft, _posButtonUp, _posButtonRight, _posButtonRefresh;


        public Texture2D planeCamera;
        private Rect posPlaneCamera;


        public Texture2D beer_icon, bunny_icon, elepant_icon;
        private Rect beer_iconRect, bunny_iconRect, elepant_iconRect;
        public GameObject beerPlayer, bunnyPlayer, elephantPlayer;
        public Texture2D helm_icon;
        private Rect helmRect;
        /// <summary>
        /// Set by ShowCarButton and cleared by the Update timer, HideCarButton, any icon press, or
        /// leaving the car.
        /// </summary>
        private bool helmActive;
        private float playersButtonPosMax = 20;
        /// <summary>
        /// False while the camera follows the car, so the helm button does not time out during the
        /// ride.
        /// </summary>
        private bool activeHelmTimer = true;
        /// <summary>
        /// Per-frame slide distance computed in Update and shared by all the button animations.
        /// </summary>
        private float time;
        private float playersButtonPosCurrent;

        Transform currentCar;

        void OnGUI()
        {
            // Drawn first so that every button drawn after it renders on top.
            GUI.DrawTexture(posPlaneCamera, planeCamera);

            // The return values are ignored; held state is polled in Update through
            // isTouchInside, using the same rects.
            GUI.RepeatButton(posButtonLeft, buttonLeft, GUIStyle.none);
            GUI.RepeatButton(posButtonRight, buttonRight, GUIStyle.none);

            GUI.RepeatButton(posButtonUp, buttonUp, GUIStyle.none);
            if (GUI.Button(posButtonRefresh, buttonRefresh, GUIStyle.none))
            {
                RefreshLevel();
            }



            // The helm button shows only while a car is on offer and the buttons have not been
            // hidden.
            if (helmActive && everyShowHelmActive )
            {
                if (GUI.Button(helmRect, helm_icon, GUIStyle.none))
                {
                    // Player to car: the timer pauses, the player is kept in beforeTarget and
                    // deactivated, the camera follows currentCar, and any carMovement and
                    // helixMovement on it are enabled, the latter with rotor speed 700.
                    if (target.tag == "Player" || target.tag == "player")
                    {

                        activeHelmTimer = false;
                        beforeTarget = target;
                        target.gameObject.SetActive(false);
                        target = currentCar;

                        carMovement currentCarMovement = currentCar.GetComponent<carMovement>();
                        if (currentCarMovement)
                            currentCarMovement.enabled = true;

                        helixMovement currentCarMovementHelix = currentCar.GetComponent<helixMovement>();
                        if (currentCarMovementHelix)
                        {
                            currentCarMovementHelix.enabled = true;
                            currentCarMovementHelix.setRotarSpeed(700);
                        }
                    }
                    else if (target.tag == "Car" || target.tag == "car")
                    {
                        // Car to player: the player is reactivated, the car's movement components
                        // are disabled (rotor speed 100), the player is moved onto the car, and
                        // the car offer is cleared.
                        activeHelmTimer = true;
                        beforeTarget.gameObject.SetActive(true);

                        carMovement currentCarMovement = currentCar.GetComponent<carMovement>();
                        if (currentCarMovement)
                            currentCarMovement.enabled = false;

                        helixMovement currentCarMovementHelix = currentCar.GetComponent<helixMovement>();
                        if (currentCarMovementHelix)
                        {
                            currentCarMovementHelix.enabled = false;
                            currentCarMovementHelix.setRotarSpeed(100);
                        }

                        // The player reappears 1.5 units above the car; e.g. a car at y = 2 puts
                        // the player at y = 3.5.
                        Vector3 pos = target.transform.position;
                        pos.y += 1.5f;
                        beforeTarget.transform.position = pos;
                        target = beforeTarget;

                        currentCar = null;
                        helmActive = false;
                    }
                }

            }

            // While the camera follows the car, the character icons are neither drawn nor
            // clickable.
            if (target.tag == "Car" || target.tag == "car")
            {
                return;
            }
            // Each icon first disables movement and retags the collider for every assigned
            // character, then enables the chosen one. That character must be assigned and have a
            // "collider" child.
            if (beer_icon)
            {
                if (GUI.Button(beer_iconRect, beer_icon, GUIStyle.none))
                {
                    helmActive = false;
                    // Resetting all three first leaves only the chosen character with movement
                    // enabled and the "Player" tag.
                    if (elephantPlayer) { elephantPlayer.GetComponent<PlayerMovement>().enabled = false; elephantPlayer.transform.FindChild("collider").tag = PLAYER_DISABLED; }
                    if (beerPlayer) { beerPlayer.GetComponent<PlayerMovement>().enabled = false; beerPlayer.transform.FindChild("collider").tag = PLAYER_DISABLED; }
                    if (bunnyPlayer) { bunnyPlayer.GetComponent<PlayerMovement>().enabled = false; bunnyPlayer.transform.FindChild("collider").tag = PLAYER_DISABLED; }

                    beerPlayer.GetComponent<PlayerMovement>().enabled = true;
                    beerPlayer.transform.FindChild("collider").tag = "Player";
                    target = beerPlayer.transform;
                }
            }
            if (bunny_icon)
            {
                if (GUI.Button(bunny_iconRect, bunny_icon, GUIStyle.none))
                {
                    helmActive = false;
                    if (elephantPlayer) { elephantPlayer.GetComponent<PlayerMovement>().enabled = false; elephantPlayer.transform.FindChild("collider").tag = PLAYER_DISABLED; }
                    if (beerPlayer) { beerPlayer.GetComponent<PlayerMovement>().enabled = false; beerPlayer.transform.FindChild("collider").tag = PLAYER_DISABLED; }
                    if (bunnyPlayer) { bunnyPlayer.GetComponent<PlayerMovement>().enabled = false; bunnyPlayer.transform.FindChild("collider").tag = PLAYER_DISABLED; }

                    bunnyPlayer.GetComponent<PlayerMovement>().enabled = true;
                    bunnyPlayer.transform.FindChild("collider").tag = "Player";
                    target = bunnyPlayer.transform;
                }
            }
            if (elepant_icon)
            {
                if (GUI.Button(elepant_iconRect, elepant_icon, GUIStyle.none))
                {
                    helmActive = false;
                    if (elephantPlayer) { elephantPlayer.GetComponent<PlayerMovement>().enabled = false; elephantPlayer.transform.FindChild("collider").tag = PLAYER_DISABLED; }
                    if (beerPlayer) { beerPlayer.GetComponent<PlayerMovement>().enabled = false; beerPlayer.transform.FindChild("collider").tag = PLAYER_DISABLED; }
                    if (bunnyPlayer) { bunnyPlayer.GetComponent<PlayerMovement>().enabled = false; bunnyPlayer.transform.FindChild("collider").tag = PLAYER_DISABLED; }

                    elephantPlayer.GetComponent<PlayerMovement>().enabled = true;
                    elephantPlayer.transform.FindChild("collider").tag = "Player";
                    target = elephantPlayer.transform;
                }
            }
        }


        void FixedUpdate()
        {
            // Only x is clamped; y and z follow the offset. E.g. with minX = 0, a target at x = -3
            // and an offset of 2 gives -1, which is clamped to 0.
            Vector3 targetCamPos = target.position + offset;
            if (targetCamPos.x <= minX)
            {
                targetCamPos.x = minX;
            }
            if (targetCamPos.x >= maxX)
            {
                targetCamPos.x = maxX;
            }
            // Moves a fraction of the gap each step instead of snapping, so the camera eases
            // toward targetCamPos.
            transform.position = Vector3.Lerp(transform.position, targetCamPos,
                   smoothing * Time.deltaTime);

        }

        /// <summary>
        /// Only takes effect once the slide-in has finished, since Update checks hideButton only
        /// after startAnimButtons is cleared.
        /// </summary>
        public void hideButtons()
        {
            hideButton = true;
        }



        public bool buttonLeftTouch, buttonUpTouch, buttonRightTouch;

        /// <summary>
        /// Touch positions have their origin at the bottom, while GUI rects have theirs at the top,
        /// so y is flipped before Contains. E.g. on a 600-high screen, a touch at y = 50 is tested
        /// at 550. Returns true for the first finger inside, so any number of touches may be down.
        /// </summary>
        public bool isTouchInside(Rect area)
        {

            for (int i = 0; i < Input.touches.Length; i++)
            {
                Touch touch = Input.touches[i];
                Vector3 pos = touch.position;
                pos.y = Screen.height - pos.y;
                if (area.Contains(pos))
                {
                    return true;
                }
            }

            return false;
        }

        float timeShowCar;
        private bool hideButton;

        /// <summary>
        /// Offers the helm button for 1.5 seconds, counted down in Update while activeHelmTimer is
        /// set.
        /// </summary>
        public void ShowCarButton(Transform _currentCar)
        {
            currentCar = _currentCar;
            helmActive = true;
            timeShowCar = 1.5f;
        }

        public void HideCarButton()
        {
            currentCar = null;
            helmActive = false;
        }

        void Update()
        {
            // The countdown pauses while riding the car, since activeHelmTimer is false then.
            if (helmActive && activeHelmTimer)
            {
                timeShowCar -= Time.deltaTime;
                if (timeShowCar < 0)
                {
                    helmActive = false;
                }
            }
            // The flags are refreshed every frame from the live touches and the current, possibly
            // still sliding, rects.
            buttonLeftTouch = isTouchInside(posButtonLeft);
            buttonUpTouch = isTouchInside(posButtonUp);
            buttonRightTouch = isTouchInside(posButtonRight);

            // A distance of 300 pixels per second for the slide animations.
            time = Time.deltaTime * 300;

            // Escape only leads to the menu while startLevel is disabled; it then sets endLevel to
            // go to "menu" without saving. Both components must be on this GameObject.
            if (Input.GetKeyDown(KeyCode.Escape))
            {

                startLevel startScript = gameObject.GetComponent<startLevel>();
                if (startScript.enabled == false)
                {
                    endLevel newLevelObj = gameObject.GetComponent<endLevel>();
                    newLevelObj.nextLevel = "menu";
                    newLevelObj.saveNextLevel = false;
                    newLevelObj.enabled = true;
                }

            }

            if (startAnimButtons)
            {
                // Each rect moves toward its resting value and snaps to it on reaching or passing
                // it, so the exact equality test below can succeed.
                if (posButtonLeft.x < _posButtonLeft)
                {
                    posButtonLeft.x += time;
                }
                else
                {
                    posButtonLeft.x = _posButtonLeft;
                }

                if (posButtonRight.x < _posButtonRight)
                {
                    posButtonRight.x += time;
                }
                else
                {
                    posButtonRight.x = _posButtonRight;
                }

                if (posButtonUp.x > _posButtonUp)
                {
                    posButtonUp.x -= time;
                }
                else
                {
                    posButtonUp.x = _posButtonUp;
                }

                if (posButtonRefresh.x > _posButtonRefresh)
                {
                    posButtonRefresh.x -= time;
                }
                else
                {
                    posButtonRefresh.x = _posButtonRefresh;
                }
                if (playersButtonPosCurrent < playersButtonPosMax)
                {
                    // The icons slide at half speed, 150 pixels per second; going from -100 to 20
                    // takes about 0.8 s.
                    playersButtonPosCurrent += (time / 2);
                }
                else
                {
                    playersButtonPosCurrent = playersButtonPosMax;
                }
                beer_iconRect.y = playersButtonPosCurrent;
                bunny_iconRect.y = playersButtonPosCurrent;
                elepant_iconRect.y = playersButtonPosCurrent;

                // The animation ends only once all five values sit exactly at their targets.
                if (posButtonLeft.x == _posButtonLeft && posButtonRight.x == _posButtonRight &&
                    posButtonUp.x == _posButtonUp && posButtonRefresh.x == _posButtonRefresh &&
                    playersButtonPosCurrent == playersButtonPosMax)
                {
                    startAnimButtons = false;
                }
            }
            else
            {
                // Slides every button outward and the icons upward each frame, and also turns off
                // the helm button.
                if (hideButton)
                {
                    everyShowHelmActive = false;
                    posButtonLeft.x -= time;
                    posButtonRight.x -= time;

                    posButtonUp.x += time;
                    posButtonRefresh.x += time;

                    float halfTime = time / 2;
                    beer_iconRect.y -= halfTime;
                    bunny_iconRect.y -= halfTime;
                    elepant_iconRect.y -= halfTime;

                    if (time > 100)
                    {
                        hideButton = false;
                    }
                }
            }




        }
    }
}
