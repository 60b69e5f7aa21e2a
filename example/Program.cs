/*
 * Reads commands from standard input, one per line, and turns each into simulated input or engine
 * frames. The commands move, mouse, press, release and scroll set input state, wait runs frames
 * and prints a one-line status, and show lists every Transform. A line it cannot read is reported
 * on standard error and skipped.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace GARSALIX.TerrifyingTrip2.Example
{
    /// <summary>
    /// The start: builds the level and plays it from commands typed one a line, until the input
    /// ends or a scene load replaces the level.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Level level = Level.Build();
            string line;

            // The loop also ends when a wait loads another scene, because the build index is
            // checked before each line is read.
            while (SceneManager.GetActiveScene().buildIndex == 1 && (line = Console.ReadLine()) != null)
            {
                // An empty line gives no words, so words[0] throws IndexOutOfRangeException, which
                // the catch reports.
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);

                try
                {
                    switch (words[0])
                    {
                        case "move":
                            Input.SetAxis("Horizontal", Number(words[1]));
                            Input.SetAxis("Vertical", Number(words[2]));
                            break;
                        case "mouse":
                            Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                            break;
                        case "press":
                        case "release":
                            // A key name that matches no KeyCode makes First throw
                            // InvalidOperationException, which the catch reports.
                            Input.SetKey(Enum.GetValues<KeyCode>().First(key => key.ToString() == words[1]), words[0] == "press");
                            break;
                        case "scroll":
                            // The wheel value lasts for one frame and is then zeroed, so a single
                            // scroll is not repeated on later frames.
                            Input.SetAxis("Mouse ScrollWheel", Number(words[1]));
                            Engine.Run(Time.deltaTime);
                            Input.SetAxis("Mouse ScrollWheel", 0);
                            break;
                        case "wait":
                            // Run rounds seconds divided by deltaTime to a whole number of frames.
                            Engine.Run(Number(words[1]));
                            Console.WriteLine(Screen(level));
                            break;
                        case "show":
                            foreach (Transform transform in UnityEngine.Object.FindObjectsOfType<Transform>())
                            {
                                Console.WriteLine($"{transform.gameObject.name} at {transform.position} turned {transform.rotation.eulerAngles.z:0} scale {transform.localScale}");
                            }
                            break;
                        default:
                            throw new FormatException();
                    }
                }
                catch (Exception exception) when (exception is FormatException or IndexOutOfRangeException or InvalidOperationException)
                {
                    Console.Error.WriteLine($"cannot read: {line}");
                }
            }
        }

        /// <summary>
        /// One line of what the screen shows.
        /// </summary>
        private static string Screen(Level level)
        {
            RawImage second = level.SecondWeaponImage;
            string images = level.SelectedWeaponImage.texture.name + (second.gameObject.activeSelf ? " + " + second.texture.name : "");
            string arrow = level.Arrow.enabled ? $"arrow at {level.Arrow.transform.rotation.eulerAngles.z:0}" : "no arrow";

            // Reads the values back from the HUD objects, so the line shows what the scripts last
            // wrote there.
            return $"{Time.time:0.00}s | {level.HealthText.text} | ammo {level.AmmoText.text} | slot {level.WeaponController.CurrentWeapon.SlotIndex}"
                + $" | {images} | {arrow} | countdown {level.CountdownText.text}";
        }

        private static float Number(string word)
        {
            // Invariant culture makes "0.5" parse the same on every machine. Bad text throws
            // FormatException, which Main reports.
            return float.Parse(word, CultureInfo.InvariantCulture);
        }
    }
}
