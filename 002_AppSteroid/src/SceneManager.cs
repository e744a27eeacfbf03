/*
 * Keeps one scene active at a time, loading each scene as a prefab from Resources and parenting it
 * under this object, and holds a stack of close callbacks for open UI layers. NextScene records
 * the target and starts a fade on LoadingManager, LoadScene reuses or instantiates the scene, and
 * DestroyScene destroys or hides the current one. The Escape key calls the top callback, and
 * owners pop theirs with CloseComplete.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneManager : SingletonCustom <SceneManager>
{
	public enum SceneType
	{
		TITLE,
		AREA_SELECT,
		CLUB_SELECT,
		MODE_SELECT,
		MAIN,
		EDIT_MODE_SELECT,
		EDIT_COURSE_SELECT,
		EDIT_COURSE,
		ONLINE_BATTLE,
		PLEASURE,
		GACHA,
		MYLIST_MODE_SELECT,
		MAX
	}
	public LoadingManager mLoadingManager;
	SceneType mPrevScene;
	SceneType mNowScene;
	SceneType mNextScene;
	GameObject[] mSceneObject;
	GameObject[] mSceneObjectPref;	

	/// <summary>
	/// Indexed by SceneType, so the order must match the enum; the 12 names cover every value
	/// before MAX.
	/// </summary>
	string[] LOAD_SCENE_NAME = 
	{
		"Scene_Title",
		"Scene_AreaSelect",
		"Scene_ClubSelect",
		"Scene_ModeSelect",
		"Scene_Main",
		"Scene_EditModeSelect",
		"Scene_EditCourseSelect",
		"Scene_EditCourse",
		"Scene_OnlineBattle",
		"Scene_Pleasure",
		"Scene_Gacha",
		"Scene_EditMyListModeSelect"
	};

	/// <summary>
	/// Used as a stack: the last added callback is the top layer, the one the back key closes.
	/// </summary>
	private List<LayerClose> mLayerCloseList = new List<LayerClose>();
	public enum LayerCloseType
	{
		NORMAL,
		CHANGE_SCENE,
		BACK_KEY,
	}
	public delegate void LayerClose(LayerCloseType _closeType);

	#region 開始シーン
	[Header("開始シーン")]
	[SerializeField]SceneType START_SCENE;
	#endregion

	#region  音
	[SerializeField]AudioManager audioManagerPrefab;
	#endregion

	// Use this for initialization
	void Awake ()
	{
	}
	void Start ()
	{
		mLoadingManager.gameObject.SetActive(true);

		mSceneObject = new GameObject[(int)SceneType.MAX];
		mSceneObjectPref = new GameObject[(int)SceneType.MAX];

		mPrevScene = mNowScene = mNextScene = START_SCENE;
		NextScene(mNextScene,LoadingManager.FADE_TYPE.OUT_IMMEDIATE);

		Application.targetFrameRate = 60;
		Cyvanix.AppSteroid.FAS.Init();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// The back key does nothing while the network access dialog is shown or a tutorial is
			// playing.
			if(SingletonCustom<NiftyNetwork>.Instance.showAcceccDialogFlg
				|| SingletonCustom<TutorialManager>.Instance.IsPlaying()
			)
			{
				return;
			}
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_COMMON);
			// Expects at least one registered layer; with an empty list the index is -1 and List
			// throws.
			mLayerCloseList[mLayerCloseList.Count - 1].Invoke(LayerCloseType.BACK_KEY);
		}
	}

	public void NextScene(SceneType _scene,LoadingManager.FADE_TYPE _type = LoadingManager.FADE_TYPE.OUT,bool _NonLoadingScene = false,float _loadingDelay = 0.0f)
	{
		// A request made while a fade runs is dropped, not queued.
		if(mLoadingManager.GetFadeFlg())
		{
			return;
		}
		mNextScene = _scene;

		// No wait is added when the scene is already cached, loading is skipped, or the target is
		// MAIN; otherwise 0.5 is passed, as on a first visit to GACHA.
		if(mSceneObject[(int)_scene] != null || _NonLoadingScene || mNextScene == SceneType.MAIN)
		{
			mLoadingManager.STATE_FADE(_type,true,0.0f,_loadingDelay);
		}
		else
		{
			mLoadingManager.STATE_FADE(_type,true,0.5f,_loadingDelay);
		}
		StateBaseClass.SetPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME);
	}

	public void DestroyScene(SceneType _scene = SceneType.MAX)
	{
		if(mSceneObject[(int)mNowScene] != null)
		{
			// These five scenes are destroyed and their assets unloaded; any other scene is only
			// hidden, so the next LoadScene reactivates it and NextScene skips the 0.5 wait.
			if(mNowScene == SceneType.MAIN || mNowScene == SceneType.EDIT_COURSE || mNowScene == SceneType.EDIT_COURSE_SELECT || mNowScene == SceneType.PLEASURE || mNowScene == SceneType.ONLINE_BATTLE)
			{
				Destroy(mSceneObject[(int)mNowScene]);
				mSceneObject[(int)mNowScene] = null;
				Resources.UnloadUnusedAssets();
				System.GC.Collect();
			}
			else
			{
				mSceneObject[(int)mNowScene].SetActive(false);
			}
		}
	}

	public void LoadScene(SceneType _scene = SceneType.MAX)
	{
		if(_scene == SceneType.MAX)
		{
			_scene = mNextScene;
		}

		SingletonCustom<Scene_Help>.Instance.CloseHelp(LayerCloseType.CHANGE_SCENE);
		SingletonCustom<DM>.Instance.DialogClose(LayerCloseType.CHANGE_SCENE);
		SingletonCustom<PointGetProduction>.Instance.ResetProduction();
		// Drops all pending close callbacks, so the new scene starts with an empty stack.
		mLayerCloseList.Clear ();
		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.TOP,false);
		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM,false);
		AdManager.Instance.RequestNativeAd(0);
		AdManager.Instance.RequestNativeAd(1);

		mPrevScene = mNowScene;
		if(mSceneObject[(int)_scene] != null)
		{
			mSceneObject[(int)_scene].SetActive(true);
		}
		else
		{
			if(mSceneObjectPref[(int)_scene] == null)
			{
				mSceneObjectPref[(int)_scene] = Resources.Load(LOAD_SCENE_NAME[(int)_scene]) as GameObject;
			}
			mSceneObject[(int)_scene] = Instantiate (mSceneObjectPref[(int)_scene],transform.position,Quaternion.identity) as GameObject;
			mSceneObject[(int)_scene].transform.parent = transform;

			// Depends on the scene being left: unless it is one of the five heavy scenes, the
			// prefab reference is dropped and unused assets unloaded, so a later reload goes back
			// to Resources.Load.
			if(mNowScene != SceneType.MAIN && mNowScene != SceneType.EDIT_COURSE && mNowScene != SceneType.EDIT_COURSE_SELECT && mNowScene != SceneType.PLEASURE && mNowScene != SceneType.ONLINE_BATTLE)
			{
				if (mSceneObjectPref[(int)_scene] != null)
				{
					mSceneObjectPref[(int)_scene] = null;
					Resources.UnloadUnusedAssets();
					System.GC.Collect();
				}
			}
		}
		// Sets the current scene from mNextScene, not from _scene.
		mNowScene = mNextScene;
	}

	public bool GetFadeFlg()
	{
		return mLoadingManager.GetFadeFlg();
	}

	public bool CheckNowScene(SceneType _scene)
	{
		return mNowScene == _scene;
	}

	public bool CheckPrevScene(SceneType _scene)
	{
		return mPrevScene == _scene;
	}

	public bool CheckNextScene(SceneType _scene)
	{
		return mNextScene == _scene;
	}

	public void CloseComplete()
	{
		// Pops the top callback, as ResumePlayDialog does after its close animation.
		mLayerCloseList.RemoveAt(mLayerCloseList.Count - 1);
	}

	public void AddNowLayerCloseCallBack(LayerClose _callBack)
	{
		mLayerCloseList.Add(_callBack);
	}

	public LayerClose GetNowLayerCloseCallBack()
	{
		return mLayerCloseList[mLayerCloseList.Count - 1];
	}
}
