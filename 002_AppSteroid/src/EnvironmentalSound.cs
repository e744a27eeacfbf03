/*
 * Plays an ambient sound effect for the selected area at random intervals. Start picks the sound
 * and its volume. It turns playback off for unlisted areas and for test, edit and challenge modes.
 * Update then rolls for playback every ten seconds while no result is shown. OnDisable and
 * StopSound stop the chosen sound through AudioManager.
 */
using UnityEngine;

public class EnvironmentalSound : SingletonCustom<EnvironmentalSound>
{
    private const float timeOut = 10f;
    /// <summary>
    /// Random.Range(0, 100) returns 0 to 99 and the roll passes at 40 or below, so each check
    /// succeeds 41 times in 100.
    /// </summary>
    private const int playSePercent = 40;

    private float timeCount;

    AudioManager.SE_INDEX soundType;

    /// <summary>
    /// Only this initial value makes it true. Start and StopSound can clear it, and nothing in this
    /// class sets it back.
    /// </summary>
    bool isPlay = true;

    float volume = 0.5f;

    void Start()
    {
        this.volume = 0.5f;

        switch (GameSaveData.GetSelectAreaNo())
        {
            case 1://川音
                this.soundType = AudioManager.SE_INDEX.ENV_AREA_1;
                break;

            case 2://開始直後神社
                this.soundType = AudioManager.SE_INDEX.ENV_AREA_2;
                this.volume = 1f;
                break;

            case 3://以降
                this.soundType = AudioManager.SE_INDEX.ENV_AREA_3;
                this.volume = 0.8f;
                break;

            case 4://セミ
                this.soundType = AudioManager.SE_INDEX.ENV_AREA_4;
                this.volume = 1f;
                break;

            case 5://カナカナ虫
                this.soundType = AudioManager.SE_INDEX.ENV_AREA_5;
                this.volume = 0.3f;
                break;

            case 6://自然音
                this.soundType = AudioManager.SE_INDEX.ENV_AREA_6;
                break;

            case 7://教会
                this.soundType = AudioManager.SE_INDEX.ENV_AREA_7;
                break;

            case 8://自然音
                this.soundType = AudioManager.SE_INDEX.ENV_AREA_8;
                this.volume = 0.9f;
                break;

            case 10://蝶々
                this.soundType = AudioManager.SE_INDEX.ENV_AREA_10;
                this.volume = 0.8f;
                break;

            // Area 11 reuses the area 4 sound at a lower volume.
            case 11://セミ
                this.soundType = AudioManager.SE_INDEX.ENV_AREA_4;
                this.volume = 0.3f;
                break;

            // Area numbers without a case, such as 9, leave soundType at its default value and
            // turn playback off.
            default:
                this.isPlay = false;
                break;

        }

        if (GameSaveData.CheckSelectGameMode(GameSaveData.GameMode.TEST_PLAY) ||
            GameSaveData.CheckSelectGameMode(GameSaveData.GameMode.EDIT_PLAY) ||
            GameSaveData.CheckSelectGameMode(GameSaveData.GameMode.CHALLENGE_PLAY))
        {
            Debug.Log("エディット-環境SEなし");
            this.isPlay = false;
        }
    }

	void Update ()
    {
		if(this.isPlay == true && SingletonCustom<GUIManager>.Instance.IsShowResult() == false)
        {
            // The timer advances only while playback is on and IsShowResult is false, so the
            // ten-second interval pauses rather than resets while results are shown.
            this.timeCount += Time.deltaTime;

            if(this.timeCount >= EnvironmentalSound.timeOut)
            {
                this.timeCount = 0f;

                // Skipping the roll while the same sound is still playing keeps a long clip from
                // overlapping with a new copy of itself.
                if(Random.Range(0, 100) <= EnvironmentalSound.playSePercent && SingletonCustom<AudioManager>.Instance.IsSePlaying(this.soundType) == false)
                {
                    SingletonCustom<AudioManager>.Instance.SePlay(this.soundType, false, 0f, this.volume, 1f);
                }
            }
        }
	}

    void OnDisable()
    {
        SingletonCustom<AudioManager>.Instance.SeStop(this.soundType);
    }

    public void StopSound()
    {
        this.isPlay = false;

        // Only a sound that is currently playing is passed to SePlay and then SeStop.
        if (SingletonCustom<AudioManager>.Instance.IsSePlaying(this.soundType) == true)
        {
            SingletonCustom<AudioManager>.Instance.SePlay(this.soundType, false, 0f, this.volume, 1f);
            SingletonCustom<AudioManager>.Instance.SeStop(this.soundType);
        }
    }
}
