// Stand-in for Unity's modules that the scripts reach (UnityEngine): time, saved prefs, input, camera,
// physics bodies, particles, audio, materials, resources, logging and Social. Nothing is drawn or
// heard; each keeps the state that the scripts set and read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }
		// The frame loop's own unscaled clock, so runs repeat.
		public static float realtimeSinceStartup { get; private set; }

		internal static void Advance(float realSeconds) {
			realtimeSinceStartup += realSeconds;
			deltaTime = realSeconds * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
		}

		internal static void Reset() {
			timeScale = 1;
			deltaTime = time = timeSinceLevelLoad = realtimeSinceStartup = 0;
		}
	}

	/// <summary>Saved ints, kept in a file of lines key=value.</summary>
	public static class PlayerPrefs {
		static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, int> values;

		public static IReadOnlyDictionary<string, int> All => Values;

		static Dictionary<string, int> Values => values ??= File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		/// <summary>Keeps the prefs in another file from now on, as a test does.</summary>
		public static void UseFile(string path) {
			file = path;
			values = null;
		}

		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value) => Values[key] = value;
		public static void Save() => File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
	}

	/// <summary>Mouse button 0 and its position, as the host sets them before a frame.</summary>
	public static class Input {
		static bool held, heldBefore;
		public static Vector3 mousePosition { get; private set; }

		public static void SetMouse(bool button0, Vector3 position) {
			held = button0;
			mousePosition = position;
		}

		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool GetMouseButtonDown(int button) => button == 0 && held && !heldBefore;
		public static bool GetMouseButtonUp(int button) => button == 0 && !held && heldBefore;
		internal static void EndFrame() => heldBefore = held;
	}

	public class Camera : Behaviour {
		public const int ScreenWidth = 1080, ScreenHeight = 1920;
		public float farClipPlane = 1000;
		public static Camera main => FindObjectsOfType<Camera>(false).FirstOrDefault(c => c.enabled);
		public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / ScreenWidth, p.y / ScreenHeight, p.z);
	}

	/// <summary>No gravity or collisions: a force changes the velocity, and the loop moves the body.</summary>
	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic;
		// A force acts for one physics step of 0.02 s on a mass of 1.
		public void AddForce(Vector3 force) => velocity += force * 0.02f;
	}

	public class SpringJoint : Component {
		public Vector3 anchor;
		public float spring, damper, maxDistance;
		public Rigidbody connectedBody;
	}

	/// <summary>Keeps its settings and simulates no particles; the host delivers collisions.</summary>
	public class ParticleSystem : Component {
		public float startSpeed = 5;
		public int maxParticles = 1000;
		public uint randomSeed;
		public bool isPlaying { get; private set; } = true;
		float rate = 10;
		bool emitting = true;

		public EmissionModule emission => new EmissionModule(this);
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void Simulate(float t, bool withChildren, bool restart) {
		}

		// A copy still sets its own system's rate and enabled, as in Unity.
		public struct EmissionModule {
			readonly ParticleSystem system;
			internal EmissionModule(ParticleSystem system) { this.system = system; }
			public bool enabled { get => system.emitting; set => system.emitting = value; }
			public MinMaxCurve rate { get => new MinMaxCurve(system.rate); set => system.rate = value.constant; }
			public override string ToString() => $"enabled {enabled}, rate {rate.constant}";
		}

		public struct MinMaxCurve {
			public float constant;
			public MinMaxCurve(float constant) { this.constant = constant; }
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public float pitch = 1;
		bool playing;
		float playedAt;
		// A clip that does not loop ends its length of real time after Play.
		public bool isPlaying => playing && (loop || Time.realtimeSinceStartup < playedAt + clip.length / Math.Abs(pitch));
		public void Play() {
			playing = true;
			playedAt = Time.realtimeSinceStartup;
		}
		public void Stop() => playing = false;
		public void PlayOneShot(AudioClip clip) {
		}
	}

	public class AudioClip : Object {
		public float length;
	}

	public class Material : Object {
		public Color color = Color.white;
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public void SetFloat(string property, float value) => floats[property] = value;
		public float GetFloat(string property) => floats.TryGetValue(property, out float v) ? v : 0;
	}

	public static class RenderSettings {
		public static Material skybox;
	}

	public class Renderer : Component {
		// Visible while within the main camera's far distance.
		public bool isVisible => Camera.main is Camera c && (transform.position - c.transform.position).magnitude <= c.farClipPlane;
	}

	public class SpriteRenderer : Renderer {
	}

	public static class Resources {
		/// <summary>One placeholder GameObject, outside the scene, for each file in Resources/folder beside the program.</summary>
		public static Object[] LoadAll(string folder) {
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", folder);
			return !Directory.Exists(dir) ? new Object[0] : Directory.GetFiles(dir).OrderBy(f => f)
				.Select(f => new GameObject(Path.GetFileNameWithoutExtension(f), false)).ToArray<Object>();
		}
	}

	public static class Application {
		public static void OpenURL(string url) => Debug.Log("Opening " + url);
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	/// <summary>
	/// Unity's leaderboard and achievement service, a sign-in service: kept in memory, and every report
	/// succeeds.
	/// </summary>
	public static class Social {
		public static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		public static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

		public static void ReportScore(long score, string board, Action<bool> callback) {
			if (!scores.TryGetValue(board, out long best) || score > best) scores[board] = score;
			callback(true);
		}

		public static void ReportProgress(string achievement, double progress, Action<bool> callback) {
			achievements[achievement] = progress;
			callback(true);
		}

		public static void ShowLeaderboardUI() => Debug.Log("Leaderboards: " + string.Join(", ", scores.Select(s => s.Key + " " + s.Value)));
		public static void ShowAchievementsUI() => Debug.Log("Achievements: " + string.Join(", ", achievements.Select(a => a.Key + " " + a.Value + "%")));

		internal static void Clear() {
			scores.Clear();
			achievements.Clear();
		}
	}
}
