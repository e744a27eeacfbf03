/*
 * Decides whether the once-a-day draw is open and records each draw. It uses the uptime from
 * Environment.TickCount and a reference time, both stored in PlayerPrefs. IsDayPasses fills
 * mStandardTime, mOperationTime and mOperationTimeOld, and DataUpdate reuses those fields, so
 * DataUpdate must run after IsDayPasses. The draw is always open until DataUpdate sets the
 * first-start flag.
 */
using UnityEngine;  
using System; 

/**
 * デイリー引く確定条件管理クラス.
 */
public class DailyConfirmkManager : SingletonCustom<DailyConfirmkManager> {

	[SerializeField]
	private bool DEBUG;
	
	//	設定用テストデータ
	[SerializeField]
	private int DEBUG_OPERATION_TIME = -1;
	
	/// <summary>
	/// 24 hours in milliseconds: 24 × 3600000 = 86400000.
	/// </summary>
	private int TIME_ON_THE_DAY = 86400000;			//	時間
	private int HOUR_CONVERT_MILLISECONDS = 3600000;// 時刻を引く為に使用する1時間はミリ秒にすると3600000
	
	private string PREF_STANDARD_TIME = "PREF_STANDARD_TIME";	//	セーブデータキー(基準時刻)
	private string PREF_OPERATION_TIME = "PREF_OPERATION_TIME";	//	セーブデータキー(端末稼働時刻)
	
	// 基準時間
	private DateTime			mStandardTime = new DateTime();
	
	// 稼働時間
	private TimeSpan			mOperationTime;		//	凍結した時間が本体時間に加算されるのを防ぐ為に使用
	private TimeSpan			mOperationTimeOld;	//	端末起動時間保存用
	private DateTime			mCheckTime;			// 比較時間
	private TimeSpan			mCheckTimeSpan;		//	比較時間
	private TimeSpan			mChangeTime;		// 変動時間
	
	//	初回起動用保存用キー
	private string PREF_FIRST_START = "PREF_FIRST_START";
	//	再起動防止リミット 300000 = ５分
	private int RESTART_LIMIT = 300000;

	/**
	 * 基準となる時間の保存されたデータを読み込む処理.
	 */
	private void LoadStandardTime()
	{
		//	保存されたデータ取得
		mStandardTime = DateTime.FromBinary( Convert.ToInt64((string)PlayerPrefs.GetString(PREF_STANDARD_TIME, DateTime.Now.ToBinary().ToString())));
		if (DEBUG)
		{
			Debug.Log("保存された基準時間 = "+mStandardTime);
		}

	}
	
	
	/**
	 * 基準となる時間の保存されたデータを返す(Pictureデータ取得用).
	 */
	public DateTime GetStandardTime()
	{
		//	保存されたデータ取得
		return DateTime.FromBinary( Convert.ToInt64((string)PlayerPrefs.GetString(PREF_STANDARD_TIME, DateTime.Now.ToBinary().ToString())));
	}	

	/**
	 * 基準となる時間を保存する処理.
	 */
	private void SaveStandardTime( DateTime _nowTime)
	{
		//	保存するデータ
		PlayerPrefs.SetString(PREF_STANDARD_TIME, _nowTime.ToBinary().ToString());
		//	保存
		PlayerPrefs.Save();
	}
	
	/**
	 * 端末の稼働時間を保存する.
	 */
	private void SaveOperationTime( int _nowOperationTime )
	{
		//	保存するデータ
		PlayerPrefs.SetString(PREF_OPERATION_TIME, _nowOperationTime.ToString());
		//	保存
		PlayerPrefs.Save();
	}
	
	/**
	 * 端末稼働時間を取得する.
	 */
	private int GetOperationTime()
	{
		// TickCount counts milliseconds since system start, and masking off the sign bit keeps the
		// value in 0..Int32.MaxValue.
		unchecked{
			//	MaxValueを超えたら０に戻るように初期化
			return Environment.TickCount & Int32.MaxValue;
		} 
	}
	
	/**
	 * 一日たった事を確認する処理
	 */
	public bool IsDayPasses()
	{
		//	前回端末稼働時間読み込み
		mOperationTimeOld = new TimeSpan(0, 0, 0, 0, Int32.Parse((string)PlayerPrefs.GetString( PREF_OPERATION_TIME, "0")));
		
		if (DEBUG)
		{
			Debug.Log("保存された端末稼働時間 = "+mOperationTimeOld.Ticks/10000);
		}
		
		//	前回ガチャ引いた時刻
		LoadStandardTime();
		
		/**
		 * 初回起動チェック
		 */
		if( PlayerPrefs.GetInt( PREF_FIRST_START , 0 ) == 0 )
		{
			//	フリーで引ける		
			if (DEBUG)
			{
				Debug.Log("初回起動なので無条件で引ける");
			}
			// This returns before mOperationTime is set, which is harmless because DataUpdate also
			// returns early while the flag is 0.
			return true;
		}

		//	デバック
		if (DEBUG && DEBUG_OPERATION_TIME != -1)
		{
			// With DEBUG on, any DEBUG_OPERATION_TIME except -1 replaces the real uptime, in
			// milliseconds.
			mOperationTime = new TimeSpan(0, 0, 0, 0,  DEBUG_OPERATION_TIME);
		}else{
			//	本体時間
			mOperationTime = new TimeSpan(0, 0, 0, 0,  GetOperationTime());
		}
		
		
		//	端末設定時間が凍結から１日経った所で復活した時の端末稼働時間よりも非情に小さな時間になっているか
		if( mOperationTime.Ticks - mOperationTimeOld.Ticks < 0  )
		{
			//	経過時間が24時間経過している端末稼働時間があふれているか
			if( mOperationTime.Days >= 1)
			{
				// The uptime is below the saved value, so the counter restarted; at least one day
				// of uptime since then counts as a passed day.
				if (DEBUG)
				{
					Debug.Log("端末がリセットされてから２４時間が経過した");
				}
				//	リセットされて２４時間たってれば引ける
				return true;
			}else
			//	凍結してから経過時間が１日でも凍結されていた状態で時間が更新されてしまったので結局凍結から１日経っていない場合もある
			
			//	保存データの基準時刻を本体の時刻で確認して引ける位の時間がたってるならtrue一ではなかったら凍結する
			if( ( DateTime.Now - mStandardTime ).Days >= 1 )
			{
				// Otherwise the wall clock decides: 23 hours after the reference time, Days is
				// still 0, so the result is false.
				if (DEBUG)
				{
					Debug.Log("前回引いた日から１日が経過した");
				}
				return true;
			}else{
				//	凍結する
				return false;
			}
		}
		
		//	変動時間
		mCheckTimeSpan = mOperationTime - mOperationTimeOld;
		
		/**
		 * ログ
		 */
		if( DEBUG )
		{
			Debug.Log("前回引いた時刻 = "+ mStandardTime.Hour);
			Debug.Log("経過時間 = " + mCheckTimeSpan.Ticks/10000/1000f/60f/60f);
			Debug.Log("今回引いた時刻 = "+((mStandardTime.Hour* HOUR_CONVERT_MILLISECONDS+mCheckTimeSpan.Ticks/10000)/1000f/60f/60f));
		}		
		
		//	引いた時間を比較する	基準時刻の時間を足してHOUR_CONVERT_MILLISECONDSをかける
		if( ( mStandardTime.Hour + 1 ) * HOUR_CONVERT_MILLISECONDS+mCheckTimeSpan.Ticks/10000 >= TIME_ON_THE_DAY )
		{
			// Only the reference hour counts, plus one. For hour 22, 23 × 3600000 + 3600000 =
			// 86400000 after one hour of uptime; for hour 10 it takes 13 hours.
			if (DEBUG)
			{
				Debug.Log("日付が変わったので引く");
			}			
			return true;
		}

		return false;
	}
	
	/**
	 * データを更新する処理
	 */
	public void DataUpdate()
	{
		//	デバック
		if (DEBUG && DEBUG_OPERATION_TIME != -1)
		{
			//	稼働時間の保存
			SaveOperationTime( DEBUG_OPERATION_TIME );
			Debug.Log("経過時間保存 : " + DEBUG_OPERATION_TIME);
		}else{
			//	稼働時間の保存
			SaveOperationTime( GetOperationTime() );
			if (DEBUG)
			{
				Debug.Log("経過時間保存 : " + GetOperationTime());
			}			
		}
		
		/**
		 * 最初の起動の場合
		 */
		if( PlayerPrefs.GetInt( PREF_FIRST_START , 0 ) == 0 )
		{
			//	初回起動記録
			PlayerPrefs.SetInt( PREF_FIRST_START , 1 );
			//	初回起動は前回引いた時間を覚えさせておくを本体の時間に
			PlayerPrefs.Save();
			// Once the flag is saved, later IsDayPasses calls use the uptime and clock checks.
			SaveStandardTime( DateTime.Now );
			return;	
		}
		
		mCheckTime = mStandardTime;
		/**
		 *	凍結中解除した場合端末稼働値はマイナスになるので本体値で計算
		 */
		if( mOperationTime.Ticks - mOperationTimeOld.Ticks < 0  )
		{
			// The uptime went backwards, so the elapsed span would be negative and the current
			// clock is stored instead.
			SaveStandardTime( DateTime.Now );
		}else{
			//	基準時刻更新
			mCheckTime = mStandardTime;
			// The reference time advances by the elapsed uptime without reading DateTime.Now, so
			// 10:00 plus 14 hours gives 00:00 the next day.
			mCheckTime += ( mOperationTime - mOperationTimeOld );
			
			if (DEBUG)
			{
				Debug.Log("引いた時刻 = "+mCheckTime);
			}						
			SaveStandardTime( mCheckTime );	
		}
	}
}
