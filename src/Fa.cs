using System.Collections.Generic;
using System.Globalization;
using System.Text;

// Persian display-text converter for Unity's UI.Text, which draws characters strictly left to
// right and does not join Arabic-script letters. A logical-order string is first shaped (every
// letter replaced by its isolated/initial/medial/final presentation form) and then put in visual
// order for a right-to-left line, keeping Latin words and numbers readable left to right.
// Never convert a converted string: the second pass would reverse it back.
public static class Fa {

	const char ZWNJ = '\u200C';     // zero width non-joiner: breaks a join, dropped from the output
	const char ZWJ = '\u200D';      // zero width joiner: forces a join, dropped from the output
	const char TATWEEL = '\u0640';  // kashida: joins on both sides, has no forms of its own
	const char LAM = '\u0644';

	// One row per letter: the letter, then its isolated, final, initial and medial forms.
	// Rows of 3 are letters that join only to the right (to the previous letter); rows of 2 never join.
	static readonly string[] FormTable = {
		"\u0621\uFE80",                    // ء hamza
		"\u0622\uFE81\uFE82",              // آ alef madda
		"\u0623\uFE83\uFE84",              // أ alef hamza above
		"\u0624\uFE85\uFE86",              // ؤ waw hamza
		"\u0625\uFE87\uFE88",              // إ alef hamza below
		"\u0626\uFE89\uFE8A\uFE8B\uFE8C",  // ئ yeh hamza
		"\u0627\uFE8D\uFE8E",              // ا alef
		"\u0628\uFE8F\uFE90\uFE91\uFE92",  // ب beh
		"\u0629\uFE93\uFE94",              // ة teh marbuta
		"\u062A\uFE95\uFE96\uFE97\uFE98",  // ت teh
		"\u062B\uFE99\uFE9A\uFE9B\uFE9C",  // ث theh
		"\u062C\uFE9D\uFE9E\uFE9F\uFEA0",  // ج jeem
		"\u062D\uFEA1\uFEA2\uFEA3\uFEA4",  // ح hah
		"\u062E\uFEA5\uFEA6\uFEA7\uFEA8",  // خ khah
		"\u062F\uFEA9\uFEAA",              // د dal
		"\u0630\uFEAB\uFEAC",              // ذ thal
		"\u0631\uFEAD\uFEAE",              // ر reh
		"\u0632\uFEAF\uFEB0",              // ز zain
		"\u0633\uFEB1\uFEB2\uFEB3\uFEB4",  // س seen
		"\u0634\uFEB5\uFEB6\uFEB7\uFEB8",  // ش sheen
		"\u0635\uFEB9\uFEBA\uFEBB\uFEBC",  // ص sad
		"\u0636\uFEBD\uFEBE\uFEBF\uFEC0",  // ض dad
		"\u0637\uFEC1\uFEC2\uFEC3\uFEC4",  // ط tah
		"\u0638\uFEC5\uFEC6\uFEC7\uFEC8",  // ظ zah
		"\u0639\uFEC9\uFECA\uFECB\uFECC",  // ع ain
		"\u063A\uFECD\uFECE\uFECF\uFED0",  // غ ghain
		"\u0641\uFED1\uFED2\uFED3\uFED4",  // ف feh
		"\u0642\uFED5\uFED6\uFED7\uFED8",  // ق qaf
		"\u0643\uFED9\uFEDA\uFEDB\uFEDC",  // ك kaf
		"\u0644\uFEDD\uFEDE\uFEDF\uFEE0",  // ل lam
		"\u0645\uFEE1\uFEE2\uFEE3\uFEE4",  // م meem
		"\u0646\uFEE5\uFEE6\uFEE7\uFEE8",  // ن noon
		"\u0647\uFEE9\uFEEA\uFEEB\uFEEC",  // ه heh
		"\u0648\uFEED\uFEEE",              // و waw
		"\u0649\uFEEF\uFEF0\uFBE8\uFBE9",  // ى alef maksura
		"\u064A\uFEF1\uFEF2\uFEF3\uFEF4",  // ي yeh
		"\u0671\uFB50\uFB51",              // ٱ alef wasla
		"\u067E\uFB56\uFB57\uFB58\uFB59",  // پ peh
		"\u0686\uFB7A\uFB7B\uFB7C\uFB7D",  // چ tcheh
		"\u0698\uFB8A\uFB8B",              // ژ jeh
		"\u06A9\uFB8E\uFB8F\uFB90\uFB91",  // ک keheh
		"\u06AF\uFB92\uFB93\uFB94\uFB95",  // گ gaf
		"\u06C0\uFBA4\uFBA5",              // ۀ heh with yeh above
		"\u06CC\uFBFC\uFBFD\uFBFE\uFBFF",  // ی farsi yeh
	};

	// Lam followed by one of these alefs becomes one ligature: isolated form here, final form + 1.
	static readonly string LamAlef = "\u0622\uFEF5\u0623\uFEF7\u0625\uFEF9\u0627\uFEFB";

	static readonly string Mirrored = "()[]{}<>\u00AB\u00BB\u2039\u203A";

	static readonly Dictionary<char, string> Forms = new Dictionary<char, string>();

	static Fa() {
		foreach (string row in FormTable)
			Forms[row[0]] = row;
	}

	public static string faConvert3(this string s) {
		if (string.IsNullOrEmpty(s))
			return "";
		string[] lines = s.Split('\n');
		for (int i = 0; i < lines.Length; i++) {
			string line = lines[i];
			string cr = "";
			if (line.EndsWith("\r")) {
				cr = "\r";
				line = line.Substring(0, line.Length - 1);
			}
			lines[i] = Reorder(Shape(line)) + cr;
		}
		return string.Join("\n", lines);
	}

	public static string faConvert(this string s) {
		return faConvert3(s);
	}

	// "hh:mm:ss" with ASCII digits -> the same clock in Persian digits, nothing reordered.
	public static string faConvertnum(this string s) {
		if (s == null)
			return "";
		char[] chars = s.ToCharArray();
		for (int i = 0; i < chars.Length; i++) {
			if (chars[i] >= '0' && chars[i] <= '9')
				chars[i] = (char)('\u06F0' + (chars[i] - '0'));
		}
		return new string(chars);
	}

	// ---- shaping (logical order is kept) ----

	static bool IsMark(char c) {
		UnicodeCategory cat = CharUnicodeInfo.GetUnicodeCategory(c);
		return cat == UnicodeCategory.NonSpacingMark || cat == UnicodeCategory.EnclosingMark;
	}

	// 'D' joins on both sides, 'R' only to the previous letter, 'C' forces joins, 'U' never joins.
	static char JoinType(char c) {
		if (c == TATWEEL || c == ZWJ)
			return 'C';
		string row;
		if (!Forms.TryGetValue(c, out row))
			return 'U';
		return row.Length == 5 ? 'D' : row.Length == 3 ? 'R' : 'U';
	}

	// The nearest character before (step -1) or after (step +1) index i, skipping combining marks.
	static char Neighbour(string line, int i, int step) {
		for (int j = i + step; j >= 0 && j < line.Length; j += step) {
			if (!IsMark(line[j]))
				return line[j];
		}
		return '\0';
	}

	static string Shape(string line) {
		StringBuilder sb = new StringBuilder(line.Length);
		for (int i = 0; i < line.Length; i++) {
			char c = line[i];
			if (c == ZWNJ || c == ZWJ)
				continue;
			string row;
			if (!Forms.TryGetValue(c, out row)) {
				sb.Append(c);
				continue;
			}
			char before = JoinType(Neighbour(line, i, -1));
			bool joinPrev = row.Length > 2 && (before == 'D' || before == 'C');
			if (c == LAM && i + 1 < line.Length) {
				int k = LamAlef.IndexOf(line[i + 1]);
				if (k >= 0 && k % 2 == 0) {
					sb.Append((char)(LamAlef[k + 1] + (joinPrev ? 1 : 0)));
					i++;
					continue;
				}
			}
			char after = JoinType(Neighbour(line, i, +1));
			bool joinNext = row.Length == 5 && after != 'U';
			sb.Append(row[joinPrev ? (joinNext ? 4 : 2) : (joinNext ? 3 : 1)]);
		}
		return sb.ToString();
	}

	// ---- reordering: a small form of the Unicode bidi algorithm for one right-to-left line ----

	// Bidi classes used here: 'R' right-to-left letter, 'L' left-to-right letter, 'E' European
	// digit, 'A' Arabic digit, 'S' plus/minus, 'C' number separator, 'T' number suffix/prefix, 'N' other.
	static char BidiClass(char c) {
		if (c >= '0' && c <= '9') return 'E';
		if (c >= '\u06F0' && c <= '\u06F9') return 'E';
		if ((c >= '\u0660' && c <= '\u0669') || c == '\u066B' || c == '\u066C') return 'A';
		if (c == '+' || c == '-') return 'S';
		if (c == ',' || c == '.' || c == '/' || c == ':' || c == '\u00A0' || c == '\u060C') return 'C';
		if (c == '#' || c == '$' || c == '%' || c == '\u00B0' || c == '\u066A' || (c >= '\u00A2' && c <= '\u00A5')) return 'T';
		if ((c >= '\u0590' && c <= '\u08FF') || (c >= '\uFB1D' && c <= '\uFDFF') || (c >= '\uFE70' && c <= '\uFEFF'))
			return char.IsLetter(c) || char.IsPunctuation(c) ? 'R' : 'N';
		if (char.IsLetter(c)) return 'L';
		return 'N';
	}

	static string Reorder(string line) {
		// A unit is a character with the combining marks that follow it, so marks stay on their letter.
		List<string> units = new List<string>();
		List<char> t = new List<char>();
		bool hasRtl = false;
		for (int i = 0; i < line.Length; i++) {
			int start = i;
			while (i + 1 < line.Length && IsMark(line[i + 1]) && !IsMark(line[start]))
				i++;
			units.Add(line.Substring(start, i - start + 1));
			char type = IsMark(line[start]) ? 'N' : BidiClass(line[start]);
			t.Add(type);
			hasRtl |= type == 'R';
		}
		if (!hasRtl)
			return line; // nothing right-to-left: shown as it is
		int n = t.Count;

		// Digits after an Arabic letter are Arabic numbers.
		char strong = 'R';
		for (int i = 0; i < n; i++) {
			if (t[i] == 'R' || t[i] == 'L') strong = t[i];
			else if (t[i] == 'E' && strong == 'R') t[i] = 'A';
		}
		// One separator between two numbers of the same kind joins them (1399/05/12, 3.5, 10-20).
		for (int i = 1; i + 1 < n; i++) {
			if (t[i - 1] == t[i + 1] && ((t[i] == 'C' && (t[i - 1] == 'E' || t[i - 1] == 'A')) || (t[i] == 'S' && t[i - 1] == 'E')))
				t[i] = t[i - 1];
		}
		// Suffixes and prefixes such as % and $ next to a European number belong to it.
		for (int i = 0; i < n; i++) {
			if (t[i] != 'T') continue;
			int end = i;
			while (end < n && t[end] == 'T') end++;
			char fill = (i > 0 && t[i - 1] == 'E') || (end < n && t[end] == 'E') ? 'E' : 'N';
			for (int j = i; j < end; j++) t[j] = fill;
			i = end - 1;
		}
		// European digits after a Latin letter go with the Latin text; leftover separators are neutral.
		strong = 'R';
		for (int i = 0; i < n; i++) {
			if (t[i] == 'S' || t[i] == 'C') t[i] = 'N';
			if (t[i] == 'R' || t[i] == 'L') strong = t[i];
			else if (t[i] == 'E' && strong == 'L') t[i] = 'L';
		}
		// Neutrals between two left-to-right pieces are left-to-right; all others right-to-left.
		bool[] ltr = new bool[n];
		for (int i = 0; i < n; i++) {
			if (t[i] != 'N') {
				ltr[i] = t[i] != 'R';
				continue;
			}
			int end = i;
			while (end < n && t[end] == 'N') end++;
			bool inside = i > 0 && end < n && t[i - 1] == 'L' && t[end] == 'L';
			for (int j = i; j < end; j++) ltr[j] = inside;
			i = end - 1;
		}

		// Reverse the line, then turn every left-to-right run back; mirror brackets in the rest.
		StringBuilder sb = new StringBuilder(line.Length);
		for (int i = n - 1; i >= 0; i--) {
			if (!ltr[i]) {
				string u = units[i];
				int m = Mirrored.IndexOf(u[0]);
				sb.Append(m < 0 ? u : Mirrored[m ^ 1] + u.Substring(1));
				continue;
			}
			int start = i;
			while (start > 0 && ltr[start - 1]) start--;
			for (int j = start; j <= i; j++) sb.Append(units[j]);
			i = start;
		}
		return sb.ToString();
	}
}
