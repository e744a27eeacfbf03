/*
 * Shows one player's online profile as TextMesh texts and a 3D pen model. The setters store their
 * values, and those taking a list index replace any index past the end of its OnlineUserData list
 * with 0; most also write their text at once. Commit shows the model for the stored pen, and 0.1
 * seconds later CommitInvoke rewrites every text from the stored values, so the setters belong
 * before Commit. textTactics may be left unassigned and is skipped when null.
 */
using UnityEngine;

public class OnlineUser : MonoBehaviour 
{
	[SerializeField]
	private TextMesh		textAchieve			= null;

	[SerializeField]
	private TextMesh		textName			= null;

	[SerializeField]
	private TextMesh		textGender			= null;

	[SerializeField]
	private TextMesh		textAge				= null;

	[SerializeField]
	private TextMesh		textSubject			= null;

	[SerializeField]
	private TextMesh		textClub			= null;

	[SerializeField]
	private TextMesh		textAddress			= null;

	[SerializeField]
	private TextMesh		textBattle			= null;

	[SerializeField]
	private TextMesh		textTactics			= null;

	private string			achieve				= null;

	private string			name				= null;

	private int				pen					= 0;

	private int				penColor			= 0;

	private int				gender				= 0;

	private int				age					= 0;

	private int				subject				= 0;

	private int				club				= 0;

	private int				address				= 0;

	private int				win					= 0;

	private int				lose				= 0;

	private int				draw				= 0;

	private int				tactics				= 0;

	private GameObject		eraserObject		= null;

	/// <summary>
	/// Holds one cached model per pen kind, created by CreateSelectPen on first use and reused
	/// afterwards.
	/// </summary>
	private GameObject[]	selectPenObj		= new GameObject[GameDataParams.CLUB_PEN_NUM];

	[SerializeField]
	private Scene_Online	sceneOnline			= null;

	[SerializeField]
	private Transform		selectPenAnchor		= null;

	[SerializeField]
	private ClubListManager	clubListManager		= null;

	public GameObject		frame				= null;

	private GameObject		onlineRewardEffect	= null;

	[SerializeField]
	private bool			myFlg				= true;

	// Use this for initialization
	void Start () 
	{
		Init();
	}

	private void Init()
	{
		textAchieve.text = string.Empty;
		textName.text = string.Empty;
		textGender.text = string.Empty;
		textAge.text = string.Empty;
		textSubject.text = string.Empty;
		textClub.text = string.Empty;
		textAddress.text = string.Empty;
		textBattle.text = string.Empty;
		if(textTactics != null)
		{
			textTactics.text = string.Empty;
		}
	}

	public void Commit()
	{
		CreateSelectPen(pen);
		Invoke("CommitInvoke", 0.1f);
	}

	private void CommitInvoke()
	{
		// OnlineUserのステータスを表示に反映する
		textAchieve.text = achieve;
		textName.text = name;
		// Stored indices are either their default 0 or values the setters have already kept in
		// range.
		textGender.text = OnlineUserData.GenderList[gender];
		textAge.text = age + "才";
		textSubject.text = OnlineUserData.SubjectList[subject];
		textClub.text = OnlineUserData.ClubList[club];
		textAddress.text = OnlineUserData.AddressList[address];
		// For example, 3 wins, 1 loss and 2 draws read as 3勝1敗, then 2引き分け on a new line.
		textBattle.text = win + "勝" + lose + "敗" + System.Environment.NewLine + draw + "引き分け";
		if(textTactics != null)
		{
			textTactics.text = OnlineUserData.TacticsList[tactics];
		}
	}

	/// <summary>
	/// Any index past its list, or both title parts being 0, falls back to a first part chosen from
	/// the current win count, with the second part and the link set to 0. SetBattle should
	/// therefore run first.
	/// </summary>
	public void SetAchieve(int _achieve1, int _achieve2, int _achieveLink)
	{
		// エラー処理
		if(OnlineUserData.AchiveList.GetLength(0) <= _achieve1)
		{
			_achieve1 = OnlineUserData.CheckDefaultAchieveWinNum(win);
			_achieve2 = 0;
			_achieveLink = 0;
		}
		if(OnlineUserData.AchiveList.GetLength(0) <= _achieve2)
		{
			_achieve1 = OnlineUserData.CheckDefaultAchieveWinNum(win);
			_achieve2 = 0;
			_achieveLink = 0;
		}
		if(OnlineUserData.AchiveLinkList.Length <= _achieveLink)
		{
			_achieve1 = OnlineUserData.CheckDefaultAchieveWinNum(win);
			_achieve2 = 0;
			_achieveLink = 0;
		}
		if(_achieve1 == 0 && _achieve2 == 0)
		{
			_achieve1 = OnlineUserData.CheckDefaultAchieveWinNum(win);
			_achieve2 = 0;
			_achieveLink = 0;
		}
		// The title is first part + link + second part, with the parts taken from column 0 of
		// AchiveList.
		achieve = OnlineUserData.AchiveList[_achieve1, 0] + OnlineUserData.AchiveLinkList[_achieveLink] + OnlineUserData.AchiveList[_achieve2, 0];
		textAchieve.text = achieve;
	}

	public void SetName(string _name)
	{
		name = _name;
		textName.text = name;
	}

	public void SetClubPen(int _pen, int _color)
	{
		// This only stores the values; the pen appears when Commit runs CreateSelectPen.
		pen = _pen;
		penColor = _color;
	}

	public void SetGender(int _gender)
	{
		gender = _gender;
		if(OnlineUserData.GenderList.Length <= gender)
		{
			gender = 0;
		}
		textGender.text = OnlineUserData.GenderList[gender];
	}

	public void SetAge(int _age)
	{
		age = _age;
		// For example, 15 becomes 15才; the age has no range check.
		textAge.text = age + "才";
	}

	public void SetSubject(int _subject)
	{
		subject = _subject;
		if(OnlineUserData.SubjectList.Length <= subject)
		{
			subject = 0;
		}
		textSubject.text = OnlineUserData.SubjectList[subject];
	}

	public void SetClub(int _club)
	{
		club = _club;
		if(OnlineUserData.ClubList.Length <= club)
		{
			club = 0;
		}
		textClub.text = OnlineUserData.ClubList[club];
	}

	public void SetAddrress(int _address)
	{
		address = _address;
		if(OnlineUserData.AddressList.Length <= address)
		{
			address = 0;
		}
		textAddress.text = OnlineUserData.AddressList[address];
	}

	public void SetBattle(int _win, int _lose, int _draw)
	{
		win = _win;
		lose = _lose;
		draw = _draw;
		textBattle.text = win + "勝" + lose + "敗" + System.Environment.NewLine + draw + "引き分け";
	}

	public void SetTactics(int _tactics)
	{
		tactics = _tactics;
		if(OnlineUserData.TacticsList.Length <= tactics)
		{
			tactics = 0;
		}
		if(textTactics != null)
		{
			textTactics.text = OnlineUserData.TacticsList[tactics];
		}
	}

	private void CreateSelectPen(int _no)
	{
		// The model is instantiated under the anchor and scaled by 200 only once. The pen number
		// is not clamped, so it must be within the cache size.
		if(selectPenObj[_no] == null)
		{
			selectPenObj[_no] = clubListManager.InstantiateObj<GameObject>(_no, selectPenAnchor.position, Quaternion.identity);
			selectPenObj[_no].transform.parent = selectPenAnchor;
			selectPenObj[_no].transform.SetLocalScale(200f, 200f, 200f);
		}
		// Rotation and colour are reapplied on every call, so a cached model still shows a new
		// penColor.
		selectPenObj[_no].transform.SetEulerAngles(GameDataParams.GetClubData(_no).eulerAngles.x, GameDataParams.GetClubData(_no).eulerAngles.y, GameDataParams.GetClubData(_no).eulerAngles.z);
		selectPenObj[_no].GetComponent<ClubScript>().ChangeColor(penColor);

		// Only the chosen pen stays active; pens created earlier are hidden, not destroyed.
		for(int pi = 0; pi < selectPenObj.Length; pi++)
		{
			if(selectPenObj[pi] != null)
			{
				selectPenObj[pi].SetActive(pi == _no);
			}
		}
	}
}
