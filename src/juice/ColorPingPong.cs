/*
 * Returns a colour that sweeps between two colours once per second, reversing direction each
 * second.
 */
using UnityEngine;

namespace com.quavozo.juice {
  sealed class ColorPingPong {
    Color mLeft;
    Color mRight;

    internal ColorPingPong(Color start, Color end) {
      mLeft = start;
      mRight = end;
    }
    
    internal Color color() {
      // Even seconds run from end to start and odd ones from start to end, so there is no jump: at
      // 2.25 s it is 25% of the way from end toward start.
      float time = Time.fixedTime;
      int floorSecs = Mathf.FloorToInt(time);
      float xValue = time - (float) floorSecs;
      Color left = mLeft;
      Color right = mRight;
      if ((floorSecs%2)==0) {
        left = mRight;
        right = mLeft;
      }
      return Color.Lerp(left, right, xValue);
    }
    
  }
}
