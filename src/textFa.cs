using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;

public class textFa : Text {

	public string BaseText {
		get {
			return base.text;
		}
	}

	protected  char LineEnding = '\n';

	/// <summary>
	/// Returns the wrapped lines in reverse order. For "abcd" wrapped two per line, it returns
	/// "cd\nab". BaseText gives the unmodified string.
	/// </summary>
	public override string text {
		get {
			string value = base.text;

			// Wrapping depends on the current rect size, so the result changes when the rect is
			// resized.
			base.cachedTextGenerator.Populate (value, GetGenerationSettings(this.rectTransform.rect.size));

			// Null when the generator's lines are not a List, and the getter then returns null.
			var lines = base.cachedTextGenerator.lines as List<UILineInfo>;

			if (lines == null)
				return null;
			
			string realtext = "";
			// True if a newline appears anywhere in the text, not only at its end.
			bool hasEnterAtEnd = value.Contains ("\n");

			for (int i = 0; i < lines.Count; i++) {
				// Sometimes the number of lines returned is 1 more than the actual number. 
				// Only get the substring if there's another valid line after
				// This fixes the return of the "weird character" at the end of a block of text without trailing whitespace

				if (i < lines.Count - 1) {
					int subStringStart = lines[i].startCharIdx;
					int subStringLength = lines[i+1].startCharIdx - lines[i].startCharIdx;

					realtext = value.Substring(subStringStart, subStringLength) + realtext;
					// The next line is put before this one, so the break between them is needed unless
					// that line ends with its own (the last line gets one after it when the text has any).
					char nextEnd = i + 2 < lines.Count ? value[lines[i + 2].startCharIdx - 1] : (hasEnterAtEnd ? '\n' : ' ');
					if (nextEnd != '\n' && nextEnd != '\r')
					{
						realtext = LineEnding + realtext;
					}

				} else {
					if (hasEnterAtEnd) {
						realtext = value.Substring(lines[i].startCharIdx) + "\n" + realtext;
					} else {
						realtext = value.Substring(lines[i].startCharIdx) + realtext;
					}
					if (base.resizeTextForBestFit) {
						realtext = "\n" + realtext;
					}
				}

			}

			return realtext;
		}
		set {
			// Null and empty are both stored as "", and vertices are marked dirty only when the
			// text was not already empty.
			if (String.IsNullOrEmpty(value)) {
				if (String.IsNullOrEmpty(m_Text)) {
					return;
				}
				base.text = "";
				SetVerticesDirty();
			} else if (m_Text != value) {
				base.text = value;
				SetVerticesDirty();
				SetLayoutDirty();
			}
		}
	}
}
