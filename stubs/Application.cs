// Stand-in for the Unity engine (not the real UnityEngine), written for this project:
// the application, time, screen, logging, resources and Android bridge as seen from a console
// host.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXPlayer,
		WindowsPlayer,
		LinuxPlayer,
		Android
	}

	public static class Application
	{
		static string dataPath;

		// Asks for the scene registered under that name; it loads at the end of the frame.
		public static void LoadLevel(string name)
		{
			Host.RequestLoad(Host.SceneIndex(name));
		}

		// Asks for the scene registered at that index; it loads at the end of the frame.
		public static void LoadLevel(int index)
		{
			Host.RequestLoad(index);
		}

		// The index of the scene loaded last.
		public static int loadedLevel
		{
			get { return Host.loadedLevel; }
		}

		public static void Quit()
		{
			Host.RequestQuit();
		}

		// A folder for saved files, set by the host; made when it is read and missing.
		public static string persistentDataPath
		{
			get
			{
				if (string.IsNullOrEmpty(dataPath))
				{
					dataPath = Path.Combine(AppContext.BaseDirectory, "save");
				}
				Directory.CreateDirectory(dataPath);
				return dataPath;
			}
			set { dataPath = value; }
		}

		public static RuntimePlatform platform
		{
			get
			{
				if (OperatingSystem.IsWindows())
				{
					return RuntimePlatform.WindowsPlayer;
				}
				return OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
			}
		}

		// Ignored: the host runs frames at its own pace.
		public static int targetFrameRate
		{
			set { }
		}
	}

	// Game time: every frame lasts 1/30 s.
	public static class Time
	{
		static int ticks;

		public static float deltaTime
		{
			get { return 1f / 30f; }
		}

		// Seconds since the start: the frames finished so far times deltaTime.
		public static float time
		{
			get { return ticks / 30f; }
		}

		internal static void EndFrame()
		{
			ticks++;
		}

		internal static void Reset()
		{
			ticks = 0;
		}
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1080;
		public static int height { get; private set; } = 1920;

		public static float dpi
		{
			get { return 96f; }
		}

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}

		internal static void Reset()
		{
			width = 1080;
			height = 1920;
		}
	}

	public static class Debug
	{
		// One line through Host.Log.
		public static void Log(object message)
		{
			Host.Log?.Invoke(message == null ? "Null" : message.ToString());
		}
	}

	public static class Resources
	{
		// Reads Resources/NAME.png beside the program as a Texture2D of the PNG's size; null when
		// there is no such PNG file or the type asked for is not a texture.
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (!systemTypeInstance.IsAssignableFrom(typeof(Texture2D)))
			{
				return null;
			}
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
			if (!File.Exists(file))
			{
				return null;
			}
			byte[] header = new byte[24];
			using (FileStream fs = File.OpenRead(file))
			{
				if (fs.Read(header, 0, 24) < 24)
				{
					return null;
				}
			}
			byte[] signature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
			for (int i = 0; i < signature.Length; i++)
			{
				if (header[i] != signature[i])
				{
					return null;
				}
			}
			// The PNG signature takes 8 bytes, then the IHDR chunk's length and type take 8 more,
			// and its data starts with the big-endian width and height.
			int w = (header[16] << 24) | (header[17] << 16) | (header[18] << 8) | header[19];
			int h = (header[20] << 24) | (header[21] << 16) | (header[22] << 8) | header[23];
			Texture2D texture = new Texture2D(w, h);
			texture.name = Path.GetFileName(path);
			return texture;
		}
	}

	// Java calls reach nothing off an Android device: every use throws.
	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className, params object[] args)
		{
			throw new InvalidOperationException("AndroidJavaObject " + className + " is only available on an Android device.");
		}

		public T GetStatic<T>(string fieldName)
		{
			throw new InvalidOperationException("AndroidJavaObject is only available on an Android device.");
		}
	}
}
