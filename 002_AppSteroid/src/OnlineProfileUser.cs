/*
 * Holds the profile being edited: list indices for subject, club, address, tactics, two goals and
 * their link word, plus name, age and gender, and the UI fields that show them. Each Set method
 * stores one value and refreshes its text, resetting list indices that are out of range.
 * CommitInvoke pushes all stored values into the controls, and SetMyData reads the controls back
 * and copies everything into sceneOnline.myData. Update mirrors the name and age fields into
 * workName and workAge every frame and counts down seInterval, which OnlineProfileList also reads
 * and sets. ShowList and ShowAchieveList create the picker pop-ups, which call back into the
 * setters.
 */
using UnityEngine;
using UnityEngine.UI;


public class OnlineProfileUser : MonoBehaviour {

	[SerializeField]
	private OnlineProfile	onlineProfile;
	[SerializeField]
	private InputField		textName;			//名前の入力欄
	[SerializeField]
	private Toggle			toggleBoy;			//性別のトグル（男）
	[SerializeField]
	private Toggle			toggleGirl;			//性別のトグル（女）
	[SerializeField]
	private InputField		textAge;			//年齢の入力欄
	[SerializeField]
	private Text			textSubject;		//好きな教科の入力欄
	[SerializeField]
	private Text			textClub;			//部活の入力欄
	[SerializeField]
	private Text			textAddress;		//出身地の入力欄
	[SerializeField]
	private Text			textTactics;		//戦術の入力欄
	[SerializeField]
	private Text			textAchieve1;		//達成目標１の入力欄
	[SerializeField]
	private Text			textAchieve2;		//達成目標２の入力欄
	[SerializeField]
	private Text			textAchieveLink;	//達成目標の接続詞の入力欄

	/// <summary>
	/// This field hides the inherited Object.name, so inside this class name means the profile
	/// name, not the GameObject's name.
	/// </summary>
	private string			name;											//名前
	/// <summary>
	/// Set from the first argument of SetPen and used as a slot in selectPenObj, so it must stay
	/// within 0 to 49.
	/// </summary>
	private int				pen;											//ペン（部活番号）
	private string			editEraser;										//消しゴム
	private int				penColor;										//ペンの色
	public int				gender					= 0;					//性別
	private int				age						= 0;					//年齢
	public int				subject					= 0;					//好きな教科
	public int				club					= 0;					//部活
	public int				address					= 0;					//住所（出身地）
	public int				tactics					= 0;					//戦術
	public int				achieve1				= 0;					//目標１
	public int				achieve2				= 0;					//目標２
	public int				achievelink				= 0;					//達成目標接続詞

	public string			workName;
	public int				workAge					= 0;


	[SerializeField]
	private Scene_Online	sceneOnline;
	[SerializeField]
	private Transform		selectPenAnchor;	//選択中のペン
	[SerializeField]
	private ClubListManager	clubListManager;	//部活リストのマネージャー

	/// <summary>
	/// Set by NameCheck: true when the name is empty, longer than 7 characters or only whitespace.
	/// </summary>
	public bool				textErrorFlg			= false;			//テキストが正しくないか
	private GameObject		onlineRewardEffect;							//報酬獲得エフェクト

	public float				seInterval			= 0;			//seを鳴らすインターバル

	/// <summary>
	/// One cached pen model per pen number, created on first use by CreateSelectPen; the 50 slots
	/// bound the pen numbers it accepts.
	/// </summary>
	GameObject[]		selectPenObj			= new GameObject[ 50 ];	//選択中のペン

	[SerializeField]
	private OnlineProfileList	onlineProfileList;
	private OnlineProfileList	profileList;
	[SerializeField]
	private OnlineAchieveList	onlineAchieveList;
	private OnlineAchieveList	achieveList;
	[SerializeField]
	private GameObject		listParent;
	// Use this for initialization
	void Start () 
	{
		Init ();
	}

	// Update is called once per frame
	void Update () 
	{
		workName			= textName.text;
		// workAge becomes 0 while the age field is empty or not a number, such as when the user
		// clears the field.
		int.TryParse ( textAge.text, out workAge );

		if ( seInterval > 0 )
		{
			seInterval			-= Time.deltaTime;
		}
	}

	private void Init()
	{
		textName.text					= "";
		// Age starts as the text 0 rather than empty.
		textAge.text					= "" + 0;
		textClub.text					= "";
		textAddress.text				= "";
		textTactics.text				= "";
		textAchieve1.text				= "";
		textAchieve2.text				= "";
		textAchieveLink.text			= "";
	}

	/// <summary>
	/// プロフィール設定のコミット
	/// </summary>
	public void Commit()
	{
		//ペンを生成
		CreateSelectPen ( pen );
		// The pen model is built at once; the form controls are filled 0.1 seconds later by
		// CommitInvoke.
		Invoke ( "CommitInvoke", 0.1f );
	}
	/// <summary>
	/// 消しゴム設定のコミット
	/// </summary>
	public void CommitEraser()
	{
		CreateSelectPen ( pen );
	}

	/// <summary>
	/// プロフィールのコミットのインボーク
	/// </summary>
	private void CommitInvoke()
	{
		textName.text				= name;
		// Gender 1 turns on the girl toggle; any other value, including 0, shows the boy toggle.
		if ( gender == 1 )
		{
			toggleBoy.isOn				= false;
			toggleGirl.isOn				= true;
		}
		else
		{
			toggleBoy.isOn				= true;
			toggleGirl.isOn				= false;
		}
		textAge.text				= "" + age;

		// An index at or past the end of its list is reset to 0 before use, here and for each list
		// below, so an out-of-range stored value shows the first entry instead of throwing.
		if ( OnlineUserData.SubjectList.Length <= subject )
		{
			subject						= 0;
		}
		textSubject.text			= OnlineUserData.SubjectList[subject];

		if ( OnlineUserData.ClubList.Length <= club )
		{
			club						= 0;
		}
		textClub.text				= OnlineUserData.ClubList[club];

		if ( OnlineUserData.AddressList.Length <= address )
		{
			address						= 0;
		}
		textAddress.text			= OnlineUserData.AddressList[address];

		if ( OnlineUserData.TacticsList.Length <= tactics )
		{
			tactics						= 0;
		}
		textTactics.text			= OnlineUserData.TacticsList[tactics];

		// AchiveList is two-dimensional: its rows are counted with GetLength(0) and column 0 holds
		// the text that is shown.
		if ( OnlineUserData.AchiveList.GetLength ( 0 ) <= achieve1 )
		{
			achieve1					= 0;
		}
		textAchieve1.text			= OnlineUserData.AchiveList[achieve1,0];

		if ( OnlineUserData.AchiveList.GetLength ( 0 ) <= achieve2 )
		{
			achieve2					= 0;
		}
		textAchieve2.text			= OnlineUserData.AchiveList[achieve2,0];

		if ( OnlineUserData.AchiveLinkList.Length <= achievelink )
		{
			achievelink					= 0;
		}
		textAchieveLink.text		= OnlineUserData.AchiveLinkList[achievelink];
	}
	/// <summary>
	/// 自分データに設定する
	/// </summary>
	public void SetMyData()
	{
		name						= textName.text;
		// Reverse of CommitInvoke: the boy toggle on gives 0, otherwise 1, so a state with neither
		// toggle on is stored as 1.
		if ( toggleBoy.isOn )
			gender						= 0;
		else
			gender						= 1;
		// An age text that is empty or not a whole number is stored as 0.
		int.TryParse ( textAge.text, out age );

		//自分のデータにセットする
		sceneOnline.myData.name				= name;
		sceneOnline.myData.gender			= gender;
		sceneOnline.myData.age				= age;
		sceneOnline.myData.subject			= subject;
		sceneOnline.myData.club				= club;
		sceneOnline.myData.address			= address;
		sceneOnline.myData.tactics			= tactics;
		sceneOnline.myData.achieve1			= achieve1;
		sceneOnline.myData.achieve2			= achieve2;
		sceneOnline.myData.achieveLink		= achievelink;
	}
	/// <summary>
	/// 名前のチェック
	/// </summary>
	public void NameCheck()
	{
		//文字数制限チェック
		if ( textName.text.Length < 1 || textName.text.Length > 7 )
		{
			textErrorFlg					= true;
			return;
		}
		// Only a name made entirely of whitespace is rejected: three spaces clear the field and
		// set the flag, while " a " passes because one character is not whitespace.
		bool checkSpace = true;
		for (int i = 0; i < textName.text.Length; i++)
		{
			if (!char.IsWhiteSpace(textName.text, i))
			{
				checkSpace = false;
				break;
			}
		}
		if (checkSpace)
		{
			Debug.Log("スペース");
			textName.text = "";
			textErrorFlg = true;
			return;
		}
		textErrorFlg						= false;
	}
	/// <summary>
	/// 名前の設定処理
	/// </summary>
	/// <param name="_name">Name.</param>
	public void SetName( string _name )
	{
		name							= _name;
		textName.text					= name;
	}
	/// <summary>
	/// ペンと消しゴムの設定処理
	/// </summary>
	/// <param name="_eraser">Eraser.</param>
	/// <param name="_color">Color.</param>
	public void SetPen( int _eraser, int _color )
	{
		// The first argument becomes the pen number that Commit and CommitEraser build the model
		// for; _color goes to penColor, while CreateSelectPen takes the model colour from
		// sceneOnline.myData.penColor.
		pen								= _eraser;
		penColor						= _color;
	}
	/// <summary>
	/// 編集消しゴムの設定
	/// </summary>
	/// <param name="_edit">Edit.</param>
	public void SetEditEraser( string _edit )
	{
		editEraser						= _edit;
	}
	/// <summary>
	/// 性別の設定処理
	/// </summary>
	/// <param name="_gender">Gender.</param>
	public void SetGender( int _gender )
	{
		gender							= _gender;
	}
	/// <summary>
	/// 年齢の設定処理
	/// </summary>
	/// <param name="_age">Age.</param>
	public void SetAge( int _age )
	{
		age								= _age;
		textAge.text					= "" + age;
	}
	/// <summary>
	/// 好きな教科の設定処理
	/// </summary>
	/// <param name="_subject">Subject.</param>
	public void SetSubject( int _subject )
	{
		subject							= _subject;
		if ( OnlineUserData.SubjectList.Length <= subject )
		{
			subject						= 0;
		}
		textSubject.text				= OnlineUserData.SubjectList[subject];
	}
	/// <summary>
	/// 部活の設定処理
	/// </summary>
	/// <param name="_club">Club.</param>
	public void SetClub( int _club )
	{
		club							= _club;
		if ( OnlineUserData.ClubList.Length <= club )
		{
			club						= 0;
		}
		textClub.text					= OnlineUserData.ClubList[club];
	}
	/// <summary>
	/// 出身地の設定処理
	/// </summary>
	/// <param name="_address">Address.</param>
	public void SetAddrress( int _address )
	{
		address							= _address;
		if ( OnlineUserData.AddressList.Length <= address )
		{
			address						= 0;
		}
		textAddress.text				= OnlineUserData.AddressList[address];
	}
	/// <summary>
	/// 戦術の設定処理
	/// </summary>
	/// <param name="_tactics">Tactics.</param>
	public void SetTactics( int _tactics )
	{
		tactics							= _tactics;
		if ( OnlineUserData.TacticsList.Length <= tactics )
		{
			tactics						= 0;
		}
		textTactics.text				= OnlineUserData.TacticsList[tactics];
	}
	/// <summary>
	/// 目標１の設定処理
	/// </summary>
	/// <param name="_achieve">Achieve.</param>
	public void SetAchieve1( int _achieve )
	{
		achieve1						= _achieve;
		if ( OnlineUserData.AchiveList.GetLength ( 0 ) <= achieve1 )
		{
			achieve1					= 0;
		}
		textAchieve1.text				= OnlineUserData.AchiveList[achieve1,0];
	}
	/// <summary>
	/// 目標２の設定処理
	/// </summary>
	/// <param name="_achieve">Achieve.</param>
	public void SetAchieve2( int _achieve )
	{
		achieve2						= _achieve;
		if ( OnlineUserData.AchiveList.GetLength ( 0 ) <= achieve2 )
		{
			achieve2					= 0;
		}
		textAchieve2.text				= OnlineUserData.AchiveList[achieve2,0];
	}
	/// <summary>
	/// 目標達成接続詞の設定処理
	/// </summary>
	/// <param name="_achieve">Achieve.</param>
	public void SetAchieveLink( int _achieve )
	{
		achievelink						= _achieve;
		if ( OnlineUserData.AchiveLinkList.Length <= achievelink )
		{
			achievelink					= 0;
		}
		textAchieveLink.text			= OnlineUserData.AchiveLinkList[achievelink];
	}


	/// <summary>
	/// ペンを生成
	/// </summary>
	/// <param name="_no">No.</param>
	private void CreateSelectPen( int _no )
	{
		// Each pen number is instantiated once, parented under selectPenAnchor and scaled to 170;
		// later calls reuse the cached object.
		if ( selectPenObj[_no] == null )
		{
			//切替先の部活番号にある部活を新たに生成
			selectPenObj[_no]				= clubListManager.InstantiateObj <GameObject> ( _no, selectPenAnchor.position, Quaternion.identity );
			selectPenObj[_no].transform.parent	= selectPenAnchor;
			selectPenObj[_no].transform.SetLocalScale ( 170f, 170f, 170f );
		}
		//生成した部活の角度を、部活管理クラスから取得した角度に設定
		selectPenObj[_no].transform.SetEulerAngles ( GameDataParams.GetClubData ( _no ).eulerAngles.x, GameDataParams.GetClubData ( _no ).eulerAngles.y, GameDataParams.GetClubData ( _no ).eulerAngles.z );
		selectPenObj[_no].GetComponent<ClubScript> ().ChangeColor ( sceneOnline.myData.penColor );
		// Every cached model except the chosen one is hidden, so only one pen is visible at a
		// time.
		for ( int i = 0; i < selectPenObj.Length; i++ )
		{
			if ( selectPenObj[i] != null )
			{
				//生成した部活オブジェクトを表示、それ以外を非表示
				selectPenObj[i].SetActive ( i == _no );
			}
		}
	}
	/// <summary>
	/// リストの表示
	/// </summary>
	/// <param name="index">Index.</param>
	public void ShowList( int index )
	{
		// Each call creates a new list under listParent and hands it the scene, the profile and
		// this component; the list destroys itself when it closes.
		profileList			= Instantiate ( onlineProfileList ) as OnlineProfileList;
		profileList.transform.parent			= listParent.transform;
		profileList.transform.localPosition		= Vector3.zero;
		profileList.sceneOnline					= sceneOnline;
		profileList.onlineProfile				= onlineProfile;
		profileList.onlineProfileUser			= GetComponent<OnlineProfileUser> ();
		profileList.Show ( index );
	}
	/// <summary>
	/// 非表示
	/// </summary>
	public void HideList()
	{
		// Closes the list made by the latest ShowList call, so ShowList must have run first.
		profileList.Hide ();
	}
	/// <summary>
	/// 目標リストの表示
	/// </summary>
	/// <param name="index">Index.</param>
	public void ShowAchieveList( int index )
	{
		// Same wiring as ShowList, using the goal list prefab.
		achieveList			= Instantiate ( onlineAchieveList ) as OnlineAchieveList;
		achieveList.transform.parent			= listParent.transform;
		achieveList.transform.localPosition		= Vector3.zero;
		achieveList.sceneOnline					= sceneOnline;
		achieveList.onlineProfile				= onlineProfile;
		achieveList.onlineProfileUser			= GetComponent<OnlineProfileUser> ();
		achieveList.Show ( index );
	}
	/// <summary>
	/// 非表示
	/// </summary>
	public void HideAchieveList()
	{
		achieveList.Hide ();
	}
}
