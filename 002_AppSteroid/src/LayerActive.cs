// MonoBehaviour を直接継承し、IsActive() を修飾なしで呼ぶクラスのレイヤー判定

public partial class Scene_Title
{
	// このオブジェクトのレイヤーが最前面か
	bool IsActive()
	{
		// Hands this component to the shared helper. All seven classes here do exactly the same,
		// so their results differ only by the object passed in.
		return TransformExtension.IsActive( this );
	}
}

public partial class Scene_ModeSelect
{
	// このオブジェクトのレイヤーが最前面か
	bool IsActive()
	{
		// Private, so only code inside Scene_ModeSelect can call it.
		return TransformExtension.IsActive( this );
	}
}

public partial class Scene_AreaSelect
{
	// このオブジェクトのレイヤーが最前面か
	bool IsActive()
	{
		return TransformExtension.IsActive( this );
	}
}

public partial class Scene_EditMyListModeSelect
{
	// このオブジェクトのレイヤーが最前面か
	bool IsActive()
	{
		return TransformExtension.IsActive( this );
	}
}

public partial class ResultManager
{
	// このオブジェクトのレイヤーが最前面か
	bool IsActive()
	{
		return TransformExtension.IsActive( this );
	}
}

public partial class Pleasure_ResultManager
{
	// このオブジェクトのレイヤーが最前面か
	bool IsActive()
	{
		return TransformExtension.IsActive( this );
	}
}

public partial class ResumePlayDialog
{
	// このオブジェクトのレイヤーが最前面か
	bool IsActive()
	{
		return TransformExtension.IsActive( this );
	}
}
