using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System;


// Generic utility class to get keys / configuration

namespace Settings
{
	/// <summary>
	/// Static key map, built on first use; the file overrides the defaults and is written back
	/// right away.
	/// </summary>
	public static class Keys
	{
		// dictionary storing key and assigned key
		private static Dictionary<string, KeyCode> keys;

		// location of settings (by default, root dir of game)
		private static string savePath = "keys.ini";

		/// <summary>
		/// Constructor to setup default key mapping.
		/// </summary>
		static Keys()
		{
			keys = new Dictionary<string, KeyCode> ();

			keys ["moveleft"] = KeyCode.A;
			keys ["moveright"] = KeyCode.D;
			keys ["dodgeleft"] = KeyCode.Q;
			keys ["dodgeright"] = KeyCode.E;

			keys["boost"] = KeyCode.W;
			keys["throttleDown"] = KeyCode.S;

			keys ["engine"] = KeyCode.Slash;
			keys ["turretAim"] = KeyCode.R;

			keys ["fire"] = KeyCode.Mouse0;
			keys ["altfire"] = KeyCode.Mouse1;
			keys ["other"] = KeyCode.LeftShift;

			keys ["pause"] = KeyCode.Pause;
			keys ["cheat"] = KeyCode.F1;
			keys ["test"] = KeyCode.F2;
			keys ["ping"] = KeyCode.Tab;

			keys ["gearup"] = KeyCode.LeftBracket;
			keys ["geardown"] = KeyCode.RightBracket;

			keys ["gearone"] = KeyCode.Alpha1;
			keys ["geartwo"] = KeyCode.Alpha2;
			keys ["gearthree"] = KeyCode.Alpha3;
			keys ["gearfour"] = KeyCode.Alpha4;
			keys ["gearfive"] = KeyCode.Alpha5;
			keys ["gearsix"] = KeyCode.Alpha6;

			keys ["clutch"] = KeyCode.BackQuote;

			// Load from file and save if doesn't already exist.
			Load();
			// Saving after loading writes the defaults and any loaded entries back out, creating
			// the file on first run.
			Save();
		}

		// load keys from file
		public static void Load()
		{
			// if the file exists, load it
			if (File.Exists(savePath))
			{
				string[] lines = File.ReadAllLines(savePath);

				foreach (string line in lines)
				{
					// if the line is blank we just end
					if (line.Length <= 1)
					{
						// A blank or one-character line ends loading; later lines are ignored.
						return;
					}

					// parse the line, value seperated by space
					int split = line.IndexOf(' ');

					// just want to be safe with the split
					if(split == -1)
					{
						continue;
					}

					// key name and value
					string keyName = line.Substring(0, split);
					// A value that names no KeyCode is skipped, so the default stays.
					KeyCode keyValue;
					if(!Enum.TryParse(line.Substring(split + 1), out keyValue))
					{
						continue;
					}

					// add or overwrite the key
					if(keys.ContainsKey(keyName))
					{
						keys[keyName] = keyValue;
					}

					else
					{
						keys.Add(keyName, keyValue);
					}
				}
			}
		}

		// save keys to file
		public static void Save()
		{
			// building text to save to file
			string data = string.Empty;

			foreach(KeyValuePair<string, KeyCode> key in keys)
			{
				// Each line is "name KeyCode" with one space, the format Load parses back.
				data += key.Key + " " + key.Value + Environment.NewLine;
			}

			// writing to text file
			File.WriteAllText(savePath, data);
		}


		public static void SetKey(string name, KeyCode code)
		{
			if(keys.ContainsKey(name))
			{
				keys[name] = code;
			}

			else
			{
				keys.Add(name, code);
			}

			Save();
		}

		public static bool GetKey(string name)
		{
			// An unknown name throws KeyNotFoundException; the same holds for the other getters.
			return Input.GetKey(keys[name]);
		}

		public static bool GetKeyDown(string name)
		{
			return Input.GetKeyDown(keys[name]);
		}

		public static bool GetKeyUp(string name)
		{
			return Input.GetKeyUp(keys[name]);
		}

		public static KeyCode GetKeyCode(string name)
		{
			return keys[name];
		}

		/// <summary>
		/// Return Horizontal component for movement
		/// </summary>
		/// <returns>The horizontal.</returns>
		public static float Horizontal()
		{
			float result = 0;

			// sets which value to return
			if(GetKey("moveleft"))
			{
				if(GetKey("moveright"))
				{
					result = 0f;
				}
				else
				{
					result = -1f;
				}
			}
			else if(GetKey("moveright"))
			{
				result = 1f;
			}
			else
			{
				result = Input.GetAxis("Horizontal");
			}
		
			return result;
		}
	}
}
