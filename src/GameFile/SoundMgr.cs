/*
 * Routes the game's audio through several AudioSources: a BGM source, audioSource for per-step
 * clips loaded from Resources by language and theme, numbered effect channels, and per-device loop
 * sources added in Start. A lesson runs by LoadState (load clips, step 0), then NextStep or
 * NextPlay, which play the step's clip through PlaySound; PlaySound brackets it with GameMgr's
 * StartTalking and a timed StopTalking. Fail and success methods stop the step clip, notify
 * GameMgr, play a clip from lstAudioSF and often queue a follow-up with Invoke by method name,
 * which CancelInvoke later withdraws. Healing mode cycles a track list in a coroutine until
 * Exit_HealingMode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundMgr : MonoBehaviour
{
    /// <summary>
    /// Index into lstAudioClip of the current step; -1 until LoadState, which resets it to 0.
    /// </summary>
    int currentStep = -1;
    [SerializeField] AudioClip[] lstAudioClip;
    /// <summary>
    /// Replaced in Start by the clips in Sound/&lt;language&gt;/SEffect and indexed by SoundEffect
    /// values and by the raw index 2, so that folder's contents must line up with those indices.
    /// </summary>
    [SerializeField] AudioClip[] lstAudioSF;
    [SerializeField] AudioClip[] lstAlbaOrderClip;

    [SerializeField] AudioSource audioSource;
    /// <summary>
    /// Channel for PlayEffect one-shots and PlayEffectLoop loops; audioEffect2 and audioEffect3
    /// carry the repeat and steaming sounds.
    /// </summary>
    [SerializeField] AudioSource audioEffect;

    [SerializeField] AudioSource audioOneshotEffect;
    [SerializeField] AudioSource audioEffect2;
    [SerializeField] AudioSource audioEffect3;
    [SerializeField] AudioSource audioSourceBGM;

    /// <summary>
    /// Created in Start, so they are null before it runs. The argument-free Play/Stop wrappers
    /// check for that, but AllStopEffect, the bool overloads and the coffee-machine methods use
    /// them directly and need Start to have run.
    /// </summary>
    AudioSource asGasrangeLeft;
    AudioSource asBoil;

    AudioSource asMixer;

    AudioSource asMilkBox;

    AudioSource asPitcher;
    AudioSource asPowder;
    AudioSource coffeeMachine_L;
    AudioSource coffeeMachine_R;

    ThemaInfo themaNo;

    /// <summary>
    /// Replaced by LoadEffect from Resources "Effects/"; indexed by SoundEffect values and by raw
    /// indices 1 and 15, so the loaded set must match those indices.
    /// </summary>
    [SerializeField] AudioClip[] lstEffectClip;
    [SerializeField] AudioClip[] lstBgmClip;
    float DELAY_TIME = 1.4f;
    AudioClip[] lstHealingClip;
    bool isFail = false;
    /// <summary>
    /// Handle of the running Steaming coroutine, so StopSteaming can cancel it during its 1.5 s
    /// wait.
    /// </summary>
    Coroutine coSteaming;

    /// <summary>
    /// Polled once per second by Healing_Mode: isNextHealingBGM requests a skip to the next track,
    /// and isHealingMode keeps the loop alive.
    /// </summary>
    public bool isNextHealingBGM = false;
    public bool isHealingMode = false;

    private void Start()
    {
        // Eight extra sources on this GameObject, one per device, so each loop can start and stop
        // independently of the others and of the serialized channels.
        asGasrangeLeft = gameObject.AddComponent<AudioSource>();
        asBoil = gameObject.AddComponent<AudioSource>();
        asMixer = gameObject.AddComponent<AudioSource>();
        asMilkBox = gameObject.AddComponent<AudioSource>();
        asPitcher = gameObject.AddComponent<AudioSource>();
        asPowder = gameObject.AddComponent<AudioSource>();
        coffeeMachine_L = gameObject.AddComponent<AudioSource>();
        coffeeMachine_R = gameObject.AddComponent<AudioSource>();
        // The folder name is the Language enum name of VRConfig.nLanguage, so the Resources
        // folders must be named after that enum.
        lstAudioSF = Resources.LoadAll<AudioClip>($"Sound/{((Language)VRConfig.nLanguage).ToString()}/SEffect");
        // Lets effects on this channel keep sounding while AudioListener.pause is true.
        audioEffect.ignoreListenerPause = true;
    }

    public void ChangeVolume(float volume)
    {
        audioSourceBGM.volume = volume;
    }

    public void StopBGM()
    {
        if (audioSourceBGM.isPlaying) audioSourceBGM.Stop();

    }

    /// <summary>
    /// The index into lstBgmClip is the Sound_BGM value, so the serialized array must follow that
    /// enum's order.
    /// </summary>
    public void PlayBGM(Sound_BGM state)
    {
        if (audioSourceBGM.isPlaying)
        {
            audioSourceBGM.Stop();
        }
        audioSourceBGM.clip = lstBgmClip[(int)state];
        audioSourceBGM.loop = true;
        audioSourceBGM.Play();

    }
    public void PlayTwoSound(SoundEffect first, SoundEffect two, float delayTime)
    {
        PlayOneshotSound(first);
        StartCoroutine(PlayOneshotSound_Interval(two, delayTime));
    }
    /// <summary>
    /// Both coroutines start now, so with delayTime 0.5 the sounds play at 0, 0.5 and 1.0 s.
    /// WaitForSeconds uses scaled time, so a zero Time.timeScale holds the later ones.
    /// </summary>
    public void PlayThreeSound(SoundEffect first, SoundEffect two, SoundEffect three, float delayTime)
    {
        PlayOneshotSound(first);
        StartCoroutine(PlayOneshotSound_Interval(two, delayTime));
        StartCoroutine(PlayOneshotSound_Interval(three, delayTime * 2));
    }
    public void PlayOneshotSound(SoundEffect effect)
    {
        audioOneshotEffect.PlayOneShot(lstEffectClip[(int)effect]);
    }

    public void PlayAlbaOneshotSound(int orderidx)
    {
        audioOneshotEffect.PlayOneShot(lstAlbaOrderClip[orderidx]);
    }

    /// <summary>
    /// Returns the clip length so the caller can wait for the sound to end.
    /// </summary>
    public float Get_PlayOneshotSound(SoundEffect effect)
    {
        PlayOneshotSound(effect);
        return lstEffectClip[(int)effect].length;
    }

    IEnumerator PlayOneshotSound_Interval(SoundEffect effect, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        PlayOneshotSound(effect);
    }

    public void SetEffect(SoundEffect eff)
    {
        PlayEffect((int)eff);
    }

    public void PlayPowder()
    {
        if (asPowder != null)
        {
            // Returning while already playing lets this be called every frame without restarting
            // the loop; the other argument-free Play wrappers use the same guard.
            if (asPowder.isPlaying) return;

            asPowder.clip = lstEffectClip[15];
            asPowder.loop = true;
            asPowder.Play();
        }
    }

    public void StopPowder()
    {
        if (asPowder != null && asPowder.isPlaying)
        {
            asPowder.loop = false;
            asPowder.Stop();
        }
    }

    public void PlayMilkBox()
    {
        if (asMilkBox != null)
        {
            if (asMilkBox.isPlaying) return;

            asMilkBox.clip = lstEffectClip[1];
            asMilkBox.loop = true;
            asMilkBox.Play();
        }
    }

    public void StopMilkBox()
    {
        if (asMilkBox != null && asMilkBox.isPlaying)
        {
            asMilkBox.loop = false;
            asMilkBox.Stop();
        }
    }

    public void PlayPitcherMilk()
    {
        if (asPitcher != null)
        {
            if (asPitcher.isPlaying) return;

            asPitcher.clip = lstEffectClip[1];
            asPitcher.loop = true;
            asPitcher.Play();
        }
    }

    public void StopPitcherMilk()
    {
        if (asPitcher != null && asPitcher.isPlaying)
        {
            asPitcher.loop = false;
            asPitcher.Stop();
        }
    }

    public void PlayEffect_Water()
    {
        if (asGasrangeLeft != null)
        {
            if (asGasrangeLeft.isPlaying) return;

            asGasrangeLeft.clip = lstEffectClip[1];
            asGasrangeLeft.loop = true;
            asGasrangeLeft.Play();
        }
    }

    public void StopEffect_Water()
    {
        if (asGasrangeLeft != null && asGasrangeLeft.isPlaying)
        {
            asGasrangeLeft.loop = false;
            asGasrangeLeft.Stop();
        }
    }

    public void PlayEffect(int index)
    {
        audioEffect.PlayOneShot(lstEffectClip[index]);
    }

    public void PlayEffectLoop(int index)
    {
        audioEffect.clip = lstEffectClip[index];
        audioEffect.loop = true;
        audioEffect.Play();
    }

    /// <summary>
    /// Restarts whatever clip audioEffect already holds, so the indexed overload or another
    /// assignment must have set one first.
    /// </summary>
    public void PlayEffectLoop()
    {
        audioEffect.loop = true;
        audioEffect.Play();
    }

    public void Main_AllStop()
    {
        if (audioSource.isPlaying) {
            audioSource.Stop();
            audioSource.loop = false;
        }

        // Stops every coroutine on this component, including Healing_Mode, Steaming and any
        // delayed one-shots or result sequences.
        StopAllCoroutines();
        AllStopEffect();
    }

    /// <summary>
    /// Cancels only these four Invoke names, which must match method names exactly. It stops the
    /// effect channels and device sources, while the step clip, BGM and audioOneshotEffect keep
    /// playing.
    /// </summary>
    public void AllStopEffect() {
        CancelInvoke("NextPlay");
        CancelInvoke("FailRepeatPlay");
        CancelInvoke("RepeatPlay");
        CancelInvoke("SendState");

        if (audioEffect.isPlaying) {
            audioEffect.Stop();
            audioEffect.loop = false;
        }

        if (audioEffect2.isPlaying)
        {
            audioEffect2.Stop();
            audioEffect2.loop = false;
        }

        if (audioEffect3.isPlaying)
        {
            audioEffect3.Stop();
            audioEffect3.loop = false;
        }

        if (asGasrangeLeft.isPlaying)
        {
            asGasrangeLeft.Stop();
            asGasrangeLeft.loop = false;
        }

        if (asBoil.isPlaying)
        {
            asBoil.Stop();
            asBoil.loop = false;
        }

        if (asMilkBox.isPlaying)
        {
            asMilkBox.Stop();
            asMilkBox.loop = false;
        }

        if (asPitcher.isPlaying)
        {
            asPitcher.Stop();
            asPitcher.loop = false;
        }

        if (asPowder.isPlaying)
        {
            asPowder.Stop();
            asPowder.loop = false;
        }

        if (coffeeMachine_L.isPlaying)
        {
            coffeeMachine_L.Stop();
            coffeeMachine_L.loop = false;
        }

        if (coffeeMachine_R.isPlaying)
        {
            coffeeMachine_R.Stop();
            coffeeMachine_R.loop = false;
        }
    }

    public void StopEffect()
    {
        audioEffect.Stop();
        audioEffect.loop = false;
    }

    public void StopEffect2()
    {
        audioEffect2.Stop();
        audioEffect2.loop = false;
    }

    /// <summary>
    /// Unlike PlayMilkBox(), this stops a running loop first, so true restarts the loop from the
    /// beginning.
    /// </summary>
    public void PlayMilkBox(bool state)
    {
        if (asMilkBox.isPlaying)
        {
            asMilkBox.Stop();
        }
        if (state)
        {
            asMilkBox.clip = lstEffectClip[1];
            asMilkBox.loop = true;
            asMilkBox.Play();
        }
        else {
            asMilkBox.loop = false;
            asMilkBox.Stop();
        }
    }

    public void PlayPitcher_Milk(bool state) {
        if (asPitcher.isPlaying)
        {
            asPitcher.Stop();
        }
        if (state)
        {
            asPitcher.clip = lstEffectClip[1];
            asPitcher.loop = true;
            asPitcher.Play();
        }
        else
        {
            asPitcher.loop = false;
            asPitcher.Stop();
        }
    }

    public void PlayBubble(bool state)
    {
        if (asBoil.isPlaying)
        {
            asBoil.Stop();
        }
        if (state)
        {
            asBoil.clip = lstEffectClip[1];
            asBoil.loop = true;
            asBoil.Play();
        }
        else
        {
            asBoil.loop = false;
            asBoil.Stop();
        }
    }

    public void StartSteaming(Pitcher pitcher, Steam_Lever_Button button) {
        coSteaming = StartCoroutine(Steaming(pitcher, button));
    }

    /// <summary>
    /// Order matters. It clears the surface loop, plays the inside one-shot on channel 2, waits 1.5
    /// s of real time (unaffected by timeScale) and cuts channel 2. Only if the pitcher reached
    /// MADE does it start the surface loop on channel 3.
    /// </summary>
    IEnumerator Steaming(Pitcher pitcher, Steam_Lever_Button button) {
        RepeatEffectOff3();

        PlayEffect2(SoundEffect.Steaming_Inside);
        Debug.Log("call inside");
        yield return new WaitForSecondsRealtime(1.5f);

        RepeatEffectOff();

        if(pitcher.GetCheckState(PitcherState.MADE))
            RepeatEffectOn3(SoundEffect.Steaming_Surface);

        yield return null;
    }

    public void StopSteaming(GameObject obj) {
        // Cancelling first keeps a pending Steaming from starting the surface loop after the end
        // sound.
        if (coSteaming != null) StopCoroutine(coSteaming);
        RepeatEffectOff3();

        PlayEffect2(SoundEffect.Steaming_End);
    }

    public void RepeatEffectOn(SoundEffect eff)
    {
        // Guards only against an empty array; an index beyond its length still throws.
        if (lstEffectClip.Length != 0)
        {
            audioEffect2.clip = lstEffectClip[(int)eff];
            audioEffect2.loop = true;
            audioEffect2.Play();
        }
    }

    public void RepeatEffectOff()
    {
        audioEffect2.Stop();
        audioEffect2.loop = false;
    }

    public void RepeatEffectOn3(SoundEffect eff)
    {
        if (lstEffectClip.Length != 0)
        {
            audioEffect3.clip = lstEffectClip[(int)eff];
            audioEffect3.loop = true;
            audioEffect3.Play();
        }
    }

    public void RepeatEffectOff3()
    {
        audioEffect3.Stop();
        audioEffect3.loop = false;
    }

    public void CoffeeMachine_On(int type)
    {
        // 0 selects the left machine source and any other value selects the right.
        if (type == 0)
        {
            coffeeMachine_L.clip = lstEffectClip[(int)SoundEffect.EspresoMachine];
            coffeeMachine_L.loop = true;
            coffeeMachine_L.Play();
        }
        else {
            coffeeMachine_R.clip = lstEffectClip[(int)SoundEffect.EspresoMachine];
            coffeeMachine_R.loop = true;
            coffeeMachine_R.Play();
        }
    }

    public void CoffeeMachine_Off(int type)
    {
        if (type == 0)
        {
            coffeeMachine_L.Stop();
            coffeeMachine_L.loop = false;
        }
        else
        {
            coffeeMachine_R.Stop();
            coffeeMachine_R.loop = false;
        }
    }

    public void PlayEffect2(SoundEffect sound)
    {
        if (lstEffectClip.Length != 0)
        {
            if (sound == SoundEffect.Get)
            {
                // Volume belongs to the source, so this also changes anything else playing on
                // audioEffect2, including a loop from RepeatEffectOn.
                audioEffect2.volume = 0.5f;
            }
            else {
                audioEffect2.volume = 1f;
            }
            audioEffect2.loop = false;
            audioEffect2.PlayOneShot(lstEffectClip[(int)sound]);
        }
    }

    public void PlayEffect3(SoundEffect sound)
    {
        if (lstEffectClip.Length != 0)
        {
            // Uses clip and Play rather than PlayOneShot, so it replaces whatever channel 3 was
            // playing, including the surface steam loop.
            audioEffect3.clip = lstEffectClip[(int)sound];
            audioEffect3.loop = false;
            audioEffect3.Play();
        }
    }

    public void LoadExamState()
    {
        lstAudioClip = Resources.LoadAll<AudioClip>($"Sound/{((Language)VRConfig.nLanguage).ToString()}/Exam");
    }

    public void LoadFreeState(ThemaInfo themaNo)
    {
        this.themaNo = themaNo;
        lstAudioClip = Resources.LoadAll<AudioClip>($"Sound/{((Language)VRConfig.nLanguage).ToString()}/Free/Thema/{themaNo.ToString()}");
    }

    public void PlayFreeSound(int index)
    {
        StartCoroutine(CoroutinePlayFreeSound(index));
    }

    public void PlayExamSound()
    {
        StartCoroutine(CoroutinePlayExamSound());
    }

    public void PlayOneShot_ResultSound()
    {
        StartCoroutine(Result_SuccessFreeSound());
    }

    /// <summary>
    /// Plays the last clip in lstAudioClip, waits its length in real time, then runs GameResult; an
    /// empty list throws.
    /// </summary>
    IEnumerator Result_SuccessFreeSound()
    {
        yield return new WaitForSecondsRealtime(1f);

        Success_Action();
        audioSource.PlayOneShot(lstAudioClip[lstAudioClip.Length-1]);

        yield return new WaitForSecondsRealtime(lstAudioClip[lstAudioClip.Length-1].length);
        GameResult();
    }

    public IEnumerator CoroutinePlayFreeSound(int index)
    {
        audioSource.PlayOneShot(lstAudioClip[0]);

        yield return new WaitForSeconds(lstAudioClip[0].length + 2f);
    }

    public IEnumerator CoroutinePlayExamSound()
    {
        // Each clip is skipped once GameMgr reports a result. Clip 0 plays now and clip 1 after
        // clip 0's length plus 2 s, so a 5 s clip puts clip 1 at 7 s.
        if (!GameMgr.GetInstance().isResult)
        {
            audioSource.PlayOneShot(lstAudioClip[0]);
        }

        yield return new WaitForSeconds(lstAudioClip[0].length + 2f);

        if (!GameMgr.GetInstance().isResult)
        {
            audioSource.PlayOneShot(lstAudioClip[1]);
        }
    }

    public void PlayFreeSoundIdx(int index)
    {
        audioSource.PlayOneShot(lstAudioClip[index]);
    }

    public float GetFreeLength(int index)
    {
        return lstAudioClip[index].length;
    }

    public void LoadState(ThemaInfo themaNo, int stepNo)
    {

        if (audioSource.isPlaying)
        {
            audioSource.Stop();
        }

        // Pending step advances are cancelled so a timer from the previous theme cannot play into
        // the new clip list.
        CancelInvoke("NextPlay");
        CancelInvoke("SendState");

        this.themaNo = themaNo;
        currentStep = stepNo;
        lstAudioClip = Resources.LoadAll<AudioClip>($"Sound/{((Language)VRConfig.nLanguage).ToString()}/Thema/{themaNo.ToString()}");
        // Whatever stepNo was passed, the theme starts at step 0 and GameMgr is given 0.
        currentStep = 0;

        GameMgr.GetInstance().nCurThemaNo = (int)themaNo;
        GameMgr.GetInstance().nCurStepNo = currentStep;
    }

    public void LoadEffect()
    {
        lstEffectClip = Resources.LoadAll<AudioClip>("Effects/");
    }

    public void NextStep(int step)
    {
        isFail = false;
        currentStep = step;
        
        GameMgr.GetInstance().nCurStepNo = currentStep;
        CancelInvoke("NextPlay");
        CancelInvoke("SendState");
        // Some steps map to a different clip: in Learning, steps 1 and 4 play clip 6, and in
        // Espresso, step 1 plays clip 11; otherwise the clip index equals the step. currentStep
        // still becomes step, so NextStep(4) in Learning leaves currentStep 4 with clip 6
        // sounding.
        if (GameMgr.GetInstance().nCurThemaNo == (int)ThemaInfo.Learning)
        {
            if (currentStep == 1 || currentStep == 4)
            {
                PlaySound(6);
                return;
            }
        }
        else if (GameMgr.GetInstance().nCurThemaNo == (int)ThemaInfo.Espresso)
        {
            if (currentStep == 1)
            {
                PlaySound(11);
                return;
            }
        }
        PlaySound(currentStep);
    }

    public void NextPlay()
    {
        // On the server the counter advances with no sound, no bounds check and no GameMgr update.
        if (VRConfig.isServer)
        {
            
            currentStep++;
            return;
        }
        isFail = false;
        // Advances only if a further clip exists: with 10 clips and currentStep 9, 10 > 10 fails
        // and nothing plays.
        if (lstAudioClip.Length > currentStep + 1)
        {
            PlaySound(++currentStep);
            GameMgr.GetInstance().nCurStepNo = currentStep;
        }
    }

    public void RepeatPlay()
    {
        PlaySound(currentStep);
    }

    public void FailRepeatPlay()
    {
        RepeatSound(currentStep);
    }

    public void FailSteaming()
    {
        if (audioSource.isPlaying)
            audioSource.Stop();

        Failed_Action();
        audioSource.PlayOneShot(lstAudioSF[(int)SoundEffect.Fail_to_steam]);
    }

    public void Danger()
    {
        if (audioSource.isPlaying)
            audioSource.Stop();

        Failed_Action();
        audioSource.PlayOneShot(lstAudioSF[(int)SoundEffect.CrawlDanger]);
    }

    public void LearningWord(int idx)
    {
        if (audioSource.isPlaying) audioSource.Stop();
        audioSource.PlayOneShot(lstAudioSF[idx]);
    }

    public void DiffSyrup()
    {
        if (audioSource.isPlaying)
            audioSource.Stop();

        Failed_Action();
        audioSource.PlayOneShot(lstAudioSF[(int)SoundEffect.Fail_to_syrup]);
    }

    public void DiffDrizzle()
    {
        if (audioSource.isPlaying)
            audioSource.Stop();

        Failed_Action();
        audioSource.PlayOneShot(lstAudioSF[(int)SoundEffect.Fail_to_drizzle]);
    }

    public void ExplainPlay()
    {
        if (audioSource.isPlaying)
            audioSource.Stop();

        // Clears any queued replay so only one is pending, then replays the current step 1 s after
        // the explanation clip ends.
        CancelInvoke("FailRepeatPlay");
        Failed_Action();
        audioSource.PlayOneShot(lstAudioSF[(int)SoundEffect.Fail_FirstExplain]);
        Invoke("FailRepeatPlay", lstAudioSF[(int)SoundEffect.Fail_FirstExplain].length+ 1f);
    }

    public void Fail() {
        Debug.Log("Call Fail");
        if (audioSource.isPlaying)
            audioSource.Stop();
        // Only free practice clears a queued replay, and unlike FailPlay no new replay is
        // scheduled.
        if (VRConfig.gamemode == (int)GAMETYPE.PRACTICE_FREE) CancelInvoke("FailRepeatPlay");

        Failed_Action();

        audioSource.PlayOneShot(lstAudioSF[(int)SoundEffect.Fail_Audio]);
    }

    public void FailPlay()
    {
        Debug.Log("Call FailPlay");
        isFail = true;
        if (audioSource.isPlaying)
            audioSource.Stop();

        CancelInvoke("FailRepeatPlay");
        Failed_Action();
        audioSource.PlayOneShot(lstAudioSF[(int)SoundEffect.Fail_Audio]);
        // RepeatSound replays the current step 1 s after the fail clip, so a 2 s fail clip replays
        // at 3 s.
        Invoke("FailRepeatPlay", lstAudioSF[(int)SoundEffect.Fail_Audio].length + 1f);
    }

    public void Success()
    {
        Invoke("Success_Interval", 2f);
    }

    public float Get_Success_Length()
    {
        // Clip length plus 4 s is the gap from SuccessPlay to its queued RepeatPlay (a 2 s delay,
        // then clip length plus 2 s); a 3 s clip gives 7 s.
        return lstAudioSF[(int)SoundEffect.Sucess_Audio].length + 4f;
    }

    public void Success_Interval()
    {
        // Cancels queued step clips so they cannot start over the success clip.
        CancelInvoke("NextPlay");
        CancelInvoke("RepeatPlay");
        
        if (audioSource.isPlaying)
        {
            audioSource.Stop();
        }

        Success_Action();
        audioSource.PlayOneShot(lstAudioSF[(int)SoundEffect.Sucess_Audio]);
        isFail = false;
    }

    public int GetLength() {
        return lstAudioClip.Length;
    }

    public void SuccessPlay_Interval()
    {
        Success_Interval();
        // If more clips remain, the step advances and, on clients only, the new step's clip is
        // queued after the success clip plus 2 s. On the last step, GameResult runs after the
        // current clip's length. With 8 clips and currentStep 7, 8 > 8 fails, so the result
        // follows.
        if (lstAudioClip.Length > currentStep + 1)
        {
            GameMgr.GetInstance().nCurStepNo = ++currentStep;
            if (!VRConfig.isServer) Invoke("RepeatPlay", lstAudioSF[(int)SoundEffect.Sucess_Audio].length + 2f);
        }
        else {
            Debug.Log("here..?");
            Invoke("GameResult", lstAudioClip[currentStep].length);
        }
        
    }

    public void SuccessPlay()
    {
        Invoke("SuccessPlay_Interval", 2f);
    }

    public void RepeatSound(int step)
    {
        // Outside an explanation event it plays the clip after StartTalking but schedules no
        // StopTalking; during one it goes through PlaySound, which does.
        if (!GameMgr.GetInstance().isEventExplain)
        {
            StartTalking();
            if (audioSource.isPlaying)
            {
                audioSource.Stop();
            }

            audioSource.PlayOneShot(lstAudioClip[step]);
        }
        else
        {
            PlaySound(step);
        }
    }
    public void PlaySound(int step)
    {
        StartTalking();
        if (audioSource.isPlaying) {
            audioSource.Stop();
        }

        Debug.Log("PlaySound: step="+step);
        audioSource.PlayOneShot(lstAudioClip[step]);
        // The earlier clip's StopTalking timer is cancelled so it cannot end talking partway
        // through this clip.
        CancelInvoke("StopTalking");
        Invoke("StopTalking", lstAudioClip[step].length);
    }

    public void ShowHint()
    {
    }

    public void DrawPotGauge() {
        GameMgr.GetInstance().DrawPotGauge();
    }

    public void OffExplain() {
        GameMgr.GetInstance().isEventExplain = false;
    }

    public void StudyToFreePlay() {
        audioSource.PlayOneShot(lstAudioSF[2]);
    }

    /// <summary>
    /// The 2 s wait is in scaled time, so a zero timeScale holds StartStudy back.
    /// </summary>
    public IEnumerator StudyResult_Interval() {
        audioSource.PlayOneShot(lstAudioSF[2]);
        GameMgr.GetInstance().txtSilsp.gameObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        GameMgr.GetInstance().StartStudy();
    }

    public void StudyResult()
    {
        StartCoroutine(StudyResult_Interval());
    }

    /// <summary>
    /// Also scheduled by name through Invoke, so renaming it breaks SuccessPlay_Interval.
    /// </summary>
    public void GameResult() {
        audioSource.PlayOneShot(lstAudioSF[2]);
        GameMgr.GetInstance().Result();
    }

    public void StartTalking() {
        GameMgr.GetInstance().StartTalking();
    }

    public void StopTalking()
    {
        GameMgr.GetInstance().StopTalking();
    }

    public void Success_Action()
    {
        GameMgr.GetInstance().Success_Action();
    }

    public void Failed_Action()
    {
        GameMgr.GetInstance().Failed_Action();
    }

    void Play_Try() {
        audioSource.PlayOneShot(lstAudioSF[(int)SoundEffect.FromStart]);
    }

    /// <summary>
    /// Plays the success feedback now and the FromStart clip 2 s later.
    /// </summary>
    public void Success_Put_Fruit()
    {
        Success_Interval();
        Invoke("Play_Try", 2f);
    }

    /// <summary>
    /// Same as PlaySound but without the StopTalking timer or the cancel of a pending one.
    /// </summary>
    public void PlaySound_Server(int step)
    {
        StartTalking();
        if (audioSource.isPlaying)
        {
            audioSource.Stop();
        }

        Debug.Log("PlaySound_Server: step=" + step);
        audioSource.PlayOneShot(lstAudioClip[step]);
    }

    public void StopSound()
    {
        if (audioSource.isPlaying)
        {
            audioSource.Stop();
        }

    }

    public void LoadHealingBGM()
    {
        string path = "BGM/healing/" + ((Sound_Healing)VRConfig.thematype).ToString();
        Debug.Log("Path : " + path);
        // The track list comes from BGM/healing/<Sound_Healing name of VRConfig.thematype>; an
        // empty folder makes Healing_Mode throw on its first clip.
        lstHealingClip = Resources.LoadAll<AudioClip>("BGM/healing/" + ((Sound_Healing)VRConfig.thematype).ToString());
        StartCoroutine(Healing_Mode());
    }

    public void NextHealingBGM()
    {
        // Only raises the flag; Healing_Mode switches tracks at its next once-per-second check.
        if (!isNextHealingBGM)
        {
            isNextHealingBGM = true;
        }
    }

    IEnumerator Healing_Mode(){
        int i = 0;
        
        isHealingMode = true;
        audioSourceBGM.clip = lstHealingClip[i];
        audioSourceBGM.loop = false;
        audioSourceBGM.Play();

        while (isHealingMode) {
            // Polls once a second in scaled time, so a track change lags the end of a track by up
            // to a second.
            yield return new WaitForSeconds(1f);
            
            //한곡 끝났을때
            if (!audioSourceBGM.isPlaying && isHealingMode && !isNextHealingBGM) {
                // i keeps growing and the modulo wraps it: with 3 tracks, i = 1, 2, 3 selects
                // tracks 1, 2, 0.
                audioSourceBGM.clip = lstHealingClip[++i % lstHealingClip.Length];
                audioSourceBGM.Play();
            }

            //next버튼 직접 눌렀을 때
            if (isNextHealingBGM && isHealingMode) {
                // Clearing the flag first makes a single press skip exactly one track.
                isNextHealingBGM = false;
                audioSourceBGM.Stop();
                audioSourceBGM.clip = lstHealingClip[++i % lstHealingClip.Length];
                audioSourceBGM.Play();
            }
            
        }
    }

    public void Exit_HealingMode() {
        // Clearing the flag ends the loop at its next check, and because both branches also test
        // isHealingMode, the coroutine will not overwrite the BGM started here.
        isHealingMode = false;
        PlayBGM((Sound_BGM)VRConfig.thematype);
    }
}
