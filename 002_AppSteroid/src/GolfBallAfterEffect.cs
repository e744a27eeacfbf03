/*
 * Plays a looping particle trail behind the golf ball for special clubs. SetEffect checks whether
 * a club number appears in GameDataParams.CLUB_UNLOCK_DESC and picks the cup or trophy trail by
 * the key's position in that dictionary. It then tints that trail's first particle system from
 * EFFECT_COLOR. Play starts every system of the chosen trail in looping mode and Stop turns
 * looping off; both do nothing for clubs outside the dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GolfBallAfterEffect : MonoBehaviour
{

    // エフェクトの種類
    private enum EFFECT_TYPE
    {
	    // 優勝カップ
        WINNER_CUP,

	    // トロフィー
        TROPHY,
    }

    [SerializeField, Header("優勝カップ軌跡エフェクト")]
    private ParticleSystem[] winnerCupEffect;

    [SerializeField, Header("トロフィー軌跡エフェクト")]
    private ParticleSystem[] trophyEffect;

    // エフェクトの種類
    private EFFECT_TYPE effectType;

    // エフェクトを再生するかどうか
    private bool isPlayEffect;

    // 再生中かどうか
    private bool isPlay;

    private int[] clubNoList;


    // エフェクトの色のディクショナリ
    public static readonly Dictionary<int, Color> EFFECT_COLOR = new Dictionary<int, Color>
    {
        { 22, new Color(1.0f, 0.3f, 0.0f, 1.0f) }, // 大界位ゴルフ高校赤
        { 23, new Color(0.8f, 0.8f, 0.8f, 1.0f) }, // 大界位ゴルフ高校白
        { 24, new Color(1.0f, 1.0f, 0.0f, 1.0f) }, // 大界位ゴルフ高校黄
        { 25, new Color(1.0f, 0.3f, 0.0f, 1.0f) }, // 儋島アイアンお嬢様学園赤
        { 26, new Color(0.8f, 0.8f, 0.8f, 1.0f) }, // 儋島アイアンお嬢様学園白
        { 27, new Color(1.0f, 1.0f, 0.0f, 1.0f) }, // 儋島アイアンお嬢様学園黄
    };


    /// <summary>
    /// エフェクト設定.
    /// </summary>
    /// <param name="_no">クラブ管理番号.</param>
    public void SetEffect(int _no)
    {
        isPlayEffect = GameDataParams.CLUB_UNLOCK_DESC.ContainsKey(_no);
        if (isPlayEffect)
        {
            // The keys are copied in the dictionary's enumeration order. Positions 0 to 2 select
            // the cup trail and 3 to 5 the trophy trail, so the dictionary needs at least six
            // keys. A club at a later position keeps whatever effectType was set before.
            clubNoList = new int[GameDataParams.CLUB_UNLOCK_DESC.Keys.Count];
            GameDataParams.CLUB_UNLOCK_DESC.Keys.CopyTo(clubNoList, 0);

            if (_no == clubNoList[0] || _no == clubNoList[1] || _no == clubNoList[2])
            {
                effectType = EFFECT_TYPE.WINNER_CUP;
                winnerCupEffect[0].startColor = EFFECT_COLOR[_no];
            }
            else if (_no == clubNoList[3] || _no == clubNoList[4] || _no == clubNoList[5])
            {
                effectType = EFFECT_TYPE.TROPHY;
                trophyEffect[0].startColor = EFFECT_COLOR[_no];
            }
        }
    }


    /// <summary>
    /// エフェクト再生開始.
    /// </summary>
    public void Play()
    {
        if (!isPlayEffect)
        {
            return;
        }

        switch (effectType)
        {
            case EFFECT_TYPE.WINNER_CUP:
                for(int i = 0; i < winnerCupEffect.Length; i++)
                {
                    // A system that is already looping is skipped, so repeated Play calls do not
                    // restart trails that are running.
                    if(!winnerCupEffect[i].loop )
                    {
                        winnerCupEffect[i].loop = true;
                        winnerCupEffect[i].Play();
                    }
                }
                break;
                
            case EFFECT_TYPE.TROPHY:
                for(int i = 0; i < trophyEffect.Length; i++)
                {
                    if(!trophyEffect[i].loop )
                    {
                        trophyEffect[i].loop = true;
                        trophyEffect[i].Play();
                    }
                }
                break;
        }
    }


    /// <summary>
    /// 終了
    /// </summary>
    public void Stop()
    {
        if (!isPlayEffect)
        {
            return;
        }

        switch (effectType)
        {
            case EFFECT_TYPE.WINNER_CUP:
                // Only looping is cleared, with no call to Stop. Each system therefore stops
                // emitting after its current cycle, and the existing particles live out their
                // lifetime.
                for(int i = 0; i < winnerCupEffect.Length; i++) {
                    winnerCupEffect[i].loop = false;
                }
                break;
        
            case EFFECT_TYPE.TROPHY:
                for(int i = 0; i < trophyEffect.Length; i++) {
                    trophyEffect[i].loop = false;
                }
                break;
        }
    }
}
