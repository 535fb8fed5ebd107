using System;

namespace com.quavozo.tesseractriddle {
  /// <summary>
  /// A saved file that can't be taken in: another version, or text that does not parse.
  /// </summary>
  internal sealed class FilingException : Exception {
    internal FilingException(string pMessage) : base(pMessage) {
    }
  }

}
