// Stand-in for UnityEngine.Behaviour: a component that can be enabled or disabled; for a
// MonoBehaviour the change sends OnEnable/OnDisable while its GameObject is active.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool mEnabled = true;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value)
					return;
				mEnabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null)
					SceneObjects.RefreshEnabled(mb);
			}
		}

		public bool isActiveAndEnabled { get { return mEnabled && mGameObject != null && mGameObject.activeInHierarchy; } }
	}
}
