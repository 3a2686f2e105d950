// Stand-in for the RTL text plug-in (not the original): shapes Persian and Arabic letters into their
// joined presentation forms, lays right-to-left runs out for a left-to-right display, and writes
// digits as NumberFormat says.
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RTLService
{
	public static class RTL
	{
		public enum NumberFormat { Western, Arabic, Persian }

		// letter, its isolated presentation form, and how many forms it has (2: joins only to the
		// letter before it; 4: joins on both sides); the final, initial and medial forms follow.
		static readonly Dictionary<char, (char form, int count)> forms = new Dictionary<char, (char, int)> ();

		static RTL ()
		{
			string twoForms = "\u0622\u0623\u0624\u0625\u0627\u0629\u062F\u0630\u0631\u0632\u0648";
			char form = '\uFE81';
			for (char c = '\u0622'; c <= '\u064A'; c++)
			{
				if (c > '\u063A' && c < '\u0641')
					continue;
				int count = c == '\u0649' || twoForms.IndexOf (c) >= 0 ? 2 : 4;
				forms [c] = (form, count);
				form += (char)count;
			}
			forms ['\u0621'] = ('\uFE80', 1);
			forms ['\u067E'] = ('\uFB56', 4);
			forms ['\u0686'] = ('\uFB7A', 4);
			forms ['\u0698'] = ('\uFB8A', 2);
			forms ['\u06A9'] = ('\uFB8E', 4);
			forms ['\u06AF'] = ('\uFB92', 4);
			forms ['\u06CC'] = ('\uFBFC', 4);
		}

		public static string GetText (string text, NumberFormat format = NumberFormat.Western, bool showTashkeel = false)
		{
			string letters = new string (text.Where (c => showTashkeel || c < '\u064B' || c > '\u0652').ToArray ());
			StringBuilder shaped = new StringBuilder ();
			for (int i = 0; i < letters.Length; i++)
			{
				char c = letters [i];
				if (char.IsDigit (c))
					c = (char)((format == NumberFormat.Arabic ? '\u0660' : format == NumberFormat.Persian ? '\u06F0' : '0') + (int)char.GetNumericValue (c));
				if (!forms.TryGetValue (c, out var f))
				{
					shaped.Append (c);
					continue;
				}
				bool afterJoiner = i > 0 && forms.TryGetValue (letters [i - 1], out var p) && p.count == 4;
				bool beforeLetter = f.count == 4 && i + 1 < letters.Length && forms.ContainsKey (letters [i + 1]);
				shaped.Append ((char)(f.form + (f.count == 1 ? 0 : afterJoiner ? (beforeLetter ? 3 : 1) : (beforeLetter ? 2 : 0))));
			}
			string line = shaped.ToString ();
			if (!line.Any (IsRightToLeft))
				return line;
			// A right-to-left line is read from its end; runs of Latin letters and digits keep their order.
			char[] reversed = line.Reverse ().ToArray ();
			for (int start = 0; start < reversed.Length; start++)
			{
				if (IsRightToLeft (reversed [start]) || !char.IsLetterOrDigit (reversed [start]))
					continue;
				int end = start;
				while (end + 1 < reversed.Length && !IsRightToLeft (reversed [end + 1]) && char.IsLetterOrDigit (reversed [end + 1]))
					end++;
				System.Array.Reverse (reversed, start, end - start + 1);
				start = end;
			}
			return new string (reversed);
		}

		static bool IsRightToLeft (char c)
		{
			return (c >= '\u0600' && c <= '\u06EF' || c >= '\uFB50' && c <= '\uFEFC') && !char.IsDigit (c);
		}
	}
}
