namespace com.quavozo.tesseractriddle {
  /// <summary>
  /// A face stage object typed by its concrete subclass, which FindableFacePairStageobj looks up.
  /// </summary>
  internal abstract class FacePairStageobj<StageobjType> : FaceStageobj {
  }

}
