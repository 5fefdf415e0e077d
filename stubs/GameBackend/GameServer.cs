// Stand-in for the game's web service (and the avatar service): answers the requests of
// Game_Core_Manager from memory, with the scene's MAC values. Not the real server.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

namespace GameBackend
{
	public class GameServer
	{
		public class Score
		{
			public string Id;
			public int Points;
			public int Level;
			public int Time;
		}

		const string Fillers = "abcdefghijkmnopqrstuvwxyzABCDEFGHJKLMNOPQRSTUVWXYZ";
		readonly int saltNumber;
		readonly string saltPattern;
		readonly string validAnswer;
		readonly string invalidAnswer;
		readonly System.Random random = new System.Random();
		readonly HashSet<string> acceptedCodes = new HashSet<string>();

		// What the server keeps: registrations by id, and every score it took, decoded.
		public readonly Dictionary<string, IReadOnlyDictionary<string, string>> Registrations = new Dictionary<string, IReadOnlyDictionary<string, string>>();
		public readonly List<Score> Scores = new List<Score>();
		// The number of friends the player invited (set by a test's own call).
		public int Invitations;

		public GameServer(int saltNumber, string saltPattern, string validAnswer, string invalidAnswer)
		{
			this.saltNumber = saltNumber;
			this.saltPattern = saltPattern;
			this.validAnswer = validAnswer;
			this.invalidAnswer = invalidAnswer;
		}

		// Makes a bonus code valid, once (a test's own call).
		public void AcceptCode(string code)
		{
			acceptedCodes.Add(code);
		}

		// Answers a request as WWW.Server wants: the answer's text, or null for no answer.
		public string Answer(string url, WWWForm form)
		{
			System.Uri uri = new System.Uri(url);
			IReadOnlyDictionary<string, string> fields = form == null ? new Dictionary<string, string>() : form.Fields;
			string answer = null;
			if (uri.Host == "graph.facebook.com" && uri.AbsolutePath.EndsWith("/picture"))
			{
				answer = string.Empty;
			}
			else if (uri.AbsolutePath.EndsWith("/servicemobile/inscrir.php"))
			{
				Registrations[fields["id"]] = new Dictionary<string, string>(fields);
				answer = "registered";
			}
			else if (uri.AbsolutePath.EndsWith("/servicemobile/updatescore.php"))
			{
				Scores.Add(new Score { Id = Decode(fields["id"]), Points = int.Parse(Decode(fields["score"])),
					Level = int.Parse(Decode(fields["niv"])), Time = int.Parse(Decode(fields["time"])) });
				answer = "score saved";
			}
			else if (uri.AbsolutePath.EndsWith("/service/classement.php"))
			{
				answer = Ranking();
			}
			else if (uri.AbsolutePath.EndsWith("/servicemobile/codeverif.php"))
			{
				answer = Encode(acceptedCodes.Remove(Decode(fields["code"])) ? validAnswer : invalidAnswer);
			}
			else if (uri.AbsolutePath.EndsWith("/service/invite.php"))
			{
				answer = Encode(Invitations.ToString());
			}
			if (answer != null)
			{
				System.Console.WriteLine("[server] " + uri.AbsolutePath + string.Concat(fields.Select(field => " " + field.Key + "=" + field.Value)));
			}
			return answer;
		}

		// Each player's best score, best first: id;name;score; for each.
		string Ranking()
		{
			StringBuilder ranking = new StringBuilder();
			foreach (Score best in Scores.GroupBy(score => score.Id).Select(scores => scores.OrderByDescending(score => score.Points).First()).OrderByDescending(score => score.Points))
			{
				IReadOnlyDictionary<string, string> registration;
				string name = Registrations.TryGetValue(best.Id, out registration) ? registration["name"] : best.Id;
				ranking.Append(best.Id + ";" + name + ";" + best.Points + ";");
			}
			return ranking.ToString();
		}

		// The MAC encoding, as Game_Core_Manager.MAC_WaveOne writes it.
		string Encode(string value)
		{
			int fill = random.Next(1, 9);
			StringBuilder encoded = new StringBuilder(fill.ToString());
			foreach (char character in value)
			{
				int digit = char.IsDigit(character) ? character - '0' : 0;
				foreach (char part in saltPattern.Replace("00", System.Math.Abs(digit - saltNumber).ToString()))
				{
					encoded.Append(part).Append(Filler(fill));
				}
			}
			return encoded.Append(Filler(fill)).ToString();
		}

		string Filler(int count)
		{
			StringBuilder filler = new StringBuilder();
			for (int i = 0; i < count; i++)
			{
				filler.Append(Fillers[random.Next(Fillers.Length)]);
			}
			return filler.ToString();
		}

		// The MAC decoding, as Game_Core_Manager.MAC_WaveTwo reads it.
		string Decode(string value)
		{
			int fill = value[0] - '0';
			string body = value.Substring(1, value.Length - 1 - fill);
			StringBuilder picked = new StringBuilder();
			for (int i = 0; i < body.Length; i += fill + 1)
			{
				picked.Append(body[i]);
			}
			StringBuilder decoded = new StringBuilder();
			for (int i = 0; i + 4 <= picked.Length; i += 4)
			{
				string group = picked.ToString(i, 4);
				int middle;
				if (group[0] == saltPattern[0] && group[3] == saltPattern[3] && int.TryParse(group.Substring(1, 2), out middle))
				{
					decoded.Append(saltNumber - middle);
				}
			}
			return decoded.ToString();
		}
	}
}
