// Stand-in for the Unity engine: Social, in front of a plain Play services stand-in. Sign-in
// answers success; reported achievements and scores are kept (the best of each) in a file that the
// host names; the achievements and leaderboard lists show what is kept, drawn over the game's
// immediate-mode GUI until dismissed; LoadScores answers the local user's kept score. Answers come
// on later frames, one a frame, as from a service.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public interface IScore
	{
		long value { get; }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public void Authenticate(Action<bool> callback) { answers.Enqueue(() => callback(true)); }
		}

		class Score : IScore
		{
			public long value { get; set; }
		}

		/// <summary>The file that keeps what was reported, lines of kind, id and value (the host's --social).</summary>
		public static string storeFile;
		static readonly Queue<Action> answers = new Queue<Action>();
		static string shown;

		public static ILocalUser localUser { get; } = new LocalUser();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Keep("achievement", achievementID, progress);
			answers.Enqueue(() => callback(true));
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Keep("leaderboard", board, score);
			answers.Enqueue(() => callback(true));
		}

		public static void LoadScores(string leaderboardID, Action<IScore[]> callback)
		{
			IScore[] scores = Kept("leaderboard").Where(p => p.Key == leaderboardID).Select(p => new Score { value = (long)p.Value }).ToArray();
			answers.Enqueue(() => callback(scores));
		}

		public static void ShowAchievementsUI() { shown = "achievement"; }
		public static void ShowLeaderboardUI() { shown = "leaderboard"; }

		static Dictionary<string, double> Read()
		{
			var kept = new Dictionary<string, double>();
			if (storeFile != null && File.Exists(storeFile))
				foreach (string[] parts in File.ReadAllLines(storeFile).Select(l => l.Split('\t')).Where(p => p.Length == 3))
					kept[parts[0] + "\t" + parts[1]] = double.Parse(parts[2], CultureInfo.InvariantCulture);
			return kept;
		}

		static IEnumerable<KeyValuePair<string, double>> Kept(string kind)
		{
			return Read().Where(p => p.Key.StartsWith(kind + "\t")).Select(p => new KeyValuePair<string, double>(p.Key.Substring(kind.Length + 1), p.Value));
		}

		/// <summary>Keeps the value unless a better one (higher progress or score) is kept already.</summary>
		static void Keep(string kind, string id, double value)
		{
			Dictionary<string, double> kept = Read();
			string key = kind + "\t" + id;
			if (kept.TryGetValue(key, out double old) && old >= value) return;
			kept[key] = value;
			if (storeFile != null) File.WriteAllLines(storeFile, kept.Select(p => p.Key + "\t" + p.Value.ToString(CultureInfo.InvariantCulture)));
		}

		/// <summary>Each frame: the next pending answer is delivered.</summary>
		internal static void Pump()
		{
			if (answers.Count > 0) answers.Dequeue()();
		}

		/// <summary>After the scripts' OnGUI: the list that was opened, with a Dismiss button.</summary>
		internal static void OnGUI()
		{
			if (shown == null) return;
			GUI.Window(0, new Rect(0, 0, Screen.width, Screen.height), id =>
			{
				foreach (var p in Kept(shown)) GUI.Label(new Rect(0, 0, Screen.width, 40), p.Key + ": " + p.Value.ToString(CultureInfo.InvariantCulture));
				if (GUI.Button(new Rect(0, 0, 200, 40), "Dismiss")) shown = null;
			}, shown == "achievement" ? "Achievements" : "Leaderboards");
		}

		internal static void Reset()
		{
			answers.Clear();
			shown = null;
		}
	}
}
