namespace com.quavozo.tesseractriddle {
  /// <summary>
  /// Copies of the built-in array types.
  /// </summary>
  internal sealed class ArrayUtil {
    /// <summary>
    /// The rows are copied too, so the copy shares no array with the original.
    /// </summary>
    internal static int[][] copyArrayBuiltIn(int[][] pArray) {
      int[][] copy = new int[pArray.Length][];
      for (int i = 0; i < pArray.Length; i++) {
        copy[i] = (int[])pArray[i].Clone();
      }
      return copy;
    }
  }

}
