using System;
using System.Globalization;
using System.Linq;
using CompleteProject;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Plays the engine's part: reads one command a line (wait N, touch N X Y [X Y …], click X Y,
    /// key NAME, with points in pixels from the top-left of the 1280 x 720 screen), runs the
    /// frames and answers with a status line.
    /// </summary>
    public static class Commands
    {
        public static void Main()
        {
            Scenes.Start();
            Console.WriteLine(Status());
            string line;
            while (!Engine.quit && (line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length > 0)
                    Console.WriteLine(Run(line));
            }
        }

        /// <summary>Runs one command and returns the status line, or says that it cannot read it.</summary>
        public static string Run(string line)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float[] numbers;
            try
            {
                numbers = words.Skip(words[0] == "key" ? 2 : 1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
            }
            catch (FormatException)
            {
                return "cannot read: " + line;
            }
            int frames = numbers.Length > 0 ? (int)numbers[0] : 0;
            if (words[0] == "wait" && numbers.Length == 1)
                Frames(frames);
            else if (words[0] == "touch" && numbers.Length >= 3 && numbers.Length % 2 == 1)
            {
                Input.touches = Enumerable.Range(0, numbers.Length / 2)
                    .Select(i => new Touch { position = new Vector2(numbers[2 * i + 1], Screen.height - numbers[2 * i + 2]) }).ToArray();
                Frames(frames);
                Input.touches = new Touch[0];
            }
            else if (words[0] == "click" && numbers.Length == 2)
            {
                Engine.click = new Vector2(numbers[0], numbers[1]);
                Frames(1);
            }
            else if (words[0] == "key" && words.Length == 2 && Enum.TryParse(words[1], out KeyCode key) && Enum.IsDefined(key))
            {
                Engine.key = key;
                Frames(1);
            }
            else
                return "cannot read: " + line;
            return Status();
        }

        static void Frames(int count)
        {
            for (int i = 0; i < count && !Engine.quit; i++)
                Engine.Frame();
        }

        /// <summary>Frame, level, camera, and the camera's target with its velocity, and the saved maxLevel.</summary>
        public static string Status()
        {
            string status = "frame " + Engine.frame + " level " + Application.loadedLevelName;
            GameObject cam = GameObject.Find("Main Camera");
            if (Engine.quit || cam == null)
                return status + (Engine.quit ? " quit" : "");
            Camera c = cam.GetComponent<Camera>();
            status += string.Format(CultureInfo.InvariantCulture, " camera {0} fov {1:F1} bg {2}", cam.transform.position, c.fieldOfView, c.backgroundColor);
            CameraFollow follow = cam.GetComponent<CameraFollow>();
            if (follow)
                status += " target " + follow.target.gameObject.name + " " + follow.target.position + " v " + follow.target.GetComponent<Rigidbody>().velocity;
            return status + " maxLevel " + PlayerPrefs.GetInt("maxLevel");
        }
    }
}
