// Stand-in for Unity's UI controls (UnityEngine.UI) and scene manager (UnityEngine.SceneManagement):
// the controls keep their values; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Slider : Behaviour {
		public float value;
	}

	public class Dropdown : Behaviour {
		public int value;
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>The scenes of the build, each made by a builder that the host program registers.</summary>
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		/// <summary>Loads at the next frame: what was not kept goes, and the named scene is built.</summary>
		public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
	}
}
