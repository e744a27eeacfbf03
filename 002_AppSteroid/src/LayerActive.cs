// The partial classes below derive from MonoBehaviour directly and call IsActive() unqualified,
// which needs an instance member; each forwards to TransformExtension.IsTopLayer.
public partial class Scene_Title { bool IsActive() { return TransformExtension.IsTopLayer(this); } }
public partial class Scene_ModeSelect { bool IsActive() { return TransformExtension.IsTopLayer(this); } }
public partial class Scene_AreaSelect { bool IsActive() { return TransformExtension.IsTopLayer(this); } }
public partial class Scene_EditMyListModeSelect { bool IsActive() { return TransformExtension.IsTopLayer(this); } }
public partial class ResultManager { bool IsActive() { return TransformExtension.IsTopLayer(this); } }
public partial class Pleasure_ResultManager { bool IsActive() { return TransformExtension.IsTopLayer(this); } }
public partial class ResumePlayDialog { bool IsActive() { return TransformExtension.IsTopLayer(this); } }
