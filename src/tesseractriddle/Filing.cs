using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace com.quavozo.tesseractriddle {
  /// <summary>
  /// Keeps data in a file of the save folder as "key={value}" items separated by commas, values
  /// nesting items of their own; a subclass says what to write and takes in what is read.
  /// </summary>
  internal abstract class Filing {
    protected const string FILEROOT_TYPE = "fileroot";

    bool mValid = true;

    protected abstract string fileName();
    protected abstract string dataToWrite();
    protected abstract void process(string pType, string pContents);

    internal void write() {
      File.WriteAllText(path(), dataToWrite());
    }

    /// <summary>
    /// Hands the whole file to process as FILEROOT_TYPE. A missing file is read as nothing; a
    /// FilingException makes the read invalid.
    /// </summary>
    internal void read() {
      mValid = true;
      if (!File.Exists(path())) {
        return;
      }
      try {
        process(FILEROOT_TYPE, File.ReadAllText(path()).Trim());
      } catch (FilingException) {
        mValid = false;
      }
    }

    internal bool valid() {
      return mValid;
    }

    string path() {
      return Path.Combine(Application.persistentDataPath, fileName());
    }

    /// <summary>
    /// Takes the first top-level item off pText, with the comma after it, and returns it.
    /// </summary>
    protected string tillItemEnd(ref string pText) {
      int depth = 0;
      for (int i = 0; i < pText.Length; i++) {
        if (pText[i] == '{') {
          depth++;
        } else if (pText[i] == '}' && --depth < 0) {
          throw new FilingException("unbalanced braces");
        } else if (pText[i] == ',' && depth == 0) {
          string item = pText.Substring(0, i);
          pText = pText.Substring(i + 1);
          return item;
        }
      }
      if (depth != 0) {
        throw new FilingException("unbalanced braces");
      }
      string last = pText;
      pText = "";
      return last;
    }

    protected List<string> toItems(ref string pText) {
      List<string> items = new List<string>();
      while (pText.Length > 0) {
        items.Add(tillItemEnd(ref pText));
      }
      return items;
    }

    /// <summary>
    /// Splits "key={value}" into the key and the text inside the braces.
    /// </summary>
    protected static void bothSidesOfEquals(ref string pItem, out string pType, out string pValue) {
      int equals = pItem.IndexOf("={", StringComparison.Ordinal);
      if (equals < 0 || !pItem.EndsWith("}", StringComparison.Ordinal)) {
        throw new FilingException("not a key={value} item: " + pItem);
      }
      pType = pItem.Substring(0, equals);
      pValue = pItem.Substring(equals + 2, pItem.Length - equals - 3);
    }

    protected static int toInt(string pText) {
      int value;
      if (!int.TryParse(pText, NumberStyles.Integer, CultureInfo.InvariantCulture, out value)) {
        throw new FilingException("not a whole number: " + pText);
      }
      return value;
    }

    protected static float toFloat(string pText) {
      float value;
      if (!float.TryParse(pText, NumberStyles.Float, CultureInfo.InvariantCulture, out value)) {
        throw new FilingException("not a number: " + pText);
      }
      return value;
    }

    protected static string listToJson(List<int> pList) {
      return string.Join(",", pList.ConvertAll(value => value.ToString(CultureInfo.InvariantCulture)));
    }

    protected static string listToJson(List<float> pList) {
      return string.Join(",", pList.ConvertAll(value => value.ToString(CultureInfo.InvariantCulture)));
    }
  }

}
