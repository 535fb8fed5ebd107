// Stand-in for the Unity engine's Java bridge, and for the licence check, which ALWAYS REFUSES: no Java runs here.
using System;

namespace UnityEngine {

  public sealed class AndroidJavaClass : IDisposable {
    const string ActivityClass = "com.quavozo.tesseractriddle.TesseractNativeActivity";
    const string CloseSplashscreen = "closeSplashscreen";
    const int DONT_ALLOW = 2;

    readonly string mClassName;
    bool mDisposed;

    public AndroidJavaClass(string className) {
      mClassName = className;
    }

    // closeSplashscreen closes the splash screen and answers the licence check: here always DONT_ALLOW.
    // There is deliberately no setting, variable or hook that changes this answer.
    public T CallStatic<T>(string methodName, params object[] args) {
      if (mDisposed) {
        throw new ObjectDisposedException(nameof(AndroidJavaClass));
      }
      if (mClassName == ActivityClass && methodName == CloseSplashscreen && typeof(T) == typeof(int)) {
        return (T)(object)DONT_ALLOW;
      }
      throw new NotSupportedException("No Java runs here: cannot call " + mClassName + "." + methodName);
    }

    public void Dispose() {
      mDisposed = true;
    }
  }
}
