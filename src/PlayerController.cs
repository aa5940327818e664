/*
 * Runs the main training screen of a raising game as a per-frame state machine keyed on the shared
 * string GManager.instance.gameState. Update turns arrow, Submit and Cancel input into stat
 * changes on the shared GManager data. It hands dialogue to a Fungus Flowchart by message name and
 * switches UI panels through SendMessage calls to the CanvasUI object. Choosing a lesson or date
 * sets nextDay to 1; once the talk ends and the state is back to "main", Update starts the nextDay
 * coroutine. That coroutine ages the character, writes the daily report, advances the calendar and
 * picks the next event. Scene changes go through nextScene, which FixedUpdate or talkEnd turn into
 * a load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Fungus;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

//プレイヤー操作

public class PlayerController : MonoBehaviour
{
    //表示用オブジェクト
    [SerializeField] private GameObject ParentObj;
    [SerializeField] private GameObject DamageObj;
    [SerializeField] private GameObject PosObj;
    /// <summary>
    /// Fetched from this GameObject in Start. It plays the rejection sound and the night sound
    /// effects, so the object must carry an AudioSource component.
    /// </summary>
    private AudioSource audioSource;
    [SerializeField] private Vector3 AdjPos;
    /// <summary>
    /// Receives every SendFungusMessage in this class. A block must listen for each message name
    /// built here, including the composed ones such as "tokkun3-2" or "date6-2", or no conversation
    /// starts for that name.
    /// </summary>
    public Flowchart flowchart;

    /// <summary>
    /// The CanvasUI object. Every panel, cursor, selection and portrait change is a SendMessage
    /// call to it, which Unity runs at once by method name on that object's components.
    /// </summary>
    private GameObject canvas;
    /// <summary>
    /// Background object whose Animator is switched between lesson, date, night ("day") and
    /// "emptyBg" states by name.
    /// </summary>
    private GameObject haikei;
    /// <summary>
    /// Seasonal particle effects, one for each dateM value 0–3. perSet and perSet2 switch on the
    /// one for the current season, and talkEnd switches all four off.
    /// </summary>
    private GameObject Particle1;
    private GameObject Particle2;
    private GameObject Particle3;
    private GameObject Particle4;
    private GameObject dayHoukoku;
    /// <summary>
    /// Hidden for the whole night report and shown again afterwards only while life is above zero.
    /// </summary>
    private GameObject gamenHyozi;
    /// <summary>
    /// Text component of the daily report. nextDay fills it with rich-text markup and empties it
    /// after the five-second display.
    /// </summary>
    private Text dayHoukokuCom;

    /// <summary>
    /// Played for every refused choice: a locked advanced lesson, a date that costs more than the
    /// money held, or system entry 0.
    /// </summary>
    public AudioClip Booo;
    /// <summary>
    /// One of these three clips is picked at random at the start of each night.
    /// </summary>
    public AudioClip oyasumi1;
    public AudioClip oyasumi2;
    public AudioClip oyasumi3;

    // Start is called before the first frame update
    void Start()
    {
        // Every reference below is resolved at scene start, the objects by exact name. A missing
        // object leaves its field null, and the first use of that field throws.
        audioSource = this.gameObject.GetComponent<AudioSource>();

        //背景GameObject
        haikei = GameObject.Find("haikei");

        //ゲーム画面表示オブジェクト
        gamenHyozi = GameObject.Find("gamenHyozi");

        //日報表示
        dayHoukoku = GameObject.Find("dayHoukoku");
        // The report text is taken from the found object, so "dayHoukoku" must carry a UI Text
        // component.
        dayHoukokuCom = dayHoukoku.GetComponent<Text>();

        // Start always enters "main", so whatever state the previous scene left behind is dropped
        // here.
        GManager.instance.gameState = "main";

        // CanvasUI must be found before the SendMessage calls below. With the default SendMessage
        // options, Unity logs an error when no component on it has the named method.
        canvas = GameObject.Find("CanvasUI");

        //エフェクトパーティクルGameObject
        Particle1 = GameObject.Find("Particle1");
        // GameObject.Find returns only active objects. The particles are therefore looked up first
        // and switched off afterwards, and the cached references are the only way to reach them
        // again later.
        Particle2 = GameObject.Find("Particle2");
        Particle3 = GameObject.Find("Particle3");
        Particle4 = GameObject.Find("Particle4");

        Particle1.gameObject.SetActive(false);
        Particle2.gameObject.SetActive(false);
        Particle3.gameObject.SetActive(false);
        Particle4.gameObject.SetActive(false);

        //画面クリア
        canvas.SendMessage("dataHyozi");

        //背景クリア
        canvas.SendMessage("backHyozi");

        //表紙イラスト
        canvas.SendMessage("StandPic", 1);

        // Puts the menu selection on index 0, the lesson entry, so a first Submit on arrival
        // targets it.
        GManager.instance.selectKekka = 0;

        //初期値
        GManager.instance.CurX = 290;

        // Arriving in a myRoom scene starts the season's BGM from dateM, and a dateM outside 0–3
        // plays nothing. Emptying nextScene afterwards keeps talkEnd, which loads any name
        // containing "myRoom", from reloading the room after the next conversation.
        if (GManager.instance.nextScene.Contains("myRoom")) //クリア後フリールーム
        {
            if (GManager.instance.dateM == 0)
            {
                SoundManager.soundManager.PlayBgm(BGMType.haru);
            }
            else if (GManager.instance.dateM == 1)
            {
                SoundManager.soundManager.PlayBgm(BGMType.natu);
            }
            else if (GManager.instance.dateM == 2)
            {
                SoundManager.soundManager.PlayBgm(BGMType.aki);
            }
            else if (GManager.instance.dateM == 3)
            {
                SoundManager.soundManager.PlayBgm(BGMType.huyu);
            }
            //ループ
            GManager.instance.nextScene = "";
        }
    }

    // Update is called once per frame
    void Update()
    {
        // While a Fungus conversation runs, every check and input below is skipped. Only code that
        // writes gameState, such as talkEnd, lessonGo or dateGo, leaves this state.
        if (GManager.instance.gameState == "talk")
        {
            return;
        }

        //ペットロボを片付ける
        if (GManager.instance.haigoAisatu == 1)
        {
            // A haigoAisatu value of 1 starts the "haigo2" conversation exactly once. Clearing the
            // flag keeps later frames from starting it again.
            GManager.instance.gameState = "talk";
            canvas.SendMessage("curHyozi", -1);
            GManager.instance.haigoAisatu = 0;
            flowchart.SendFungusMessage("haigo2");
        }


        // nextDay 1 is left by a committed lesson or date. The coroutine can start only in "main",
        // which is the state after talkEnd has closed that talk. Before its first yield the
        // coroutine sets gameState to "stop" and nextDay to 2, so it never starts twice.
        if (GManager.instance.nextDay == 1 && GManager.instance.gameState == "main")
        {
            StartCoroutine("nextDay");
        }

        // story 0 plays the opening conversation and moves story to 1. This check sits before the
        // "stop" test, so it also runs while the night coroutine holds the screen.
        if (GManager.instance.story == 0)
        {
            GManager.instance.gameState = "talk";
            canvas.SendMessage("StandPic", -1);
            flowchart.SendFungusMessage("story1");
            GManager.instance.story = 1;
        }

        // For the whole night coroutine, selection and button input are ignored.
        if (GManager.instance.gameState == "stop") //情報更新中
        {
            return;
        }


        //選択矢印下
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            // Down sends code 2 and up sends code 8 to the canvas SelectKey handler. The branches
            // below then read the chosen index from selectKekka.
            canvas.SendMessage("SelectKey", 2);
        }

        //選択矢印上
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            canvas.SendMessage("SelectKey", 8);
        }

        //決定
        if (Input.GetButtonDown("Submit"))
        {
            // nextDay 2 is left behind by a night that ends in the plain status talk. The first
            // Submit afterwards returns it to 0, so talkEnd restores the cursor and portrait after
            // later talks again.
            if (GManager.instance.nextDay == 2)
            {
                GManager.instance.nextDay = 0;
            }

            // Every main-menu path either opens a panel or starts a talk. It then clears the
            // selection with code 99 and returns, so the Cancel check is not reached on the same
            // frame.
            if (GManager.instance.gameState == "main") //メイン画面
            {
                if (GManager.instance.selectKekka == 0) //レッスン
                {
                    // The first lesson choice plays the "story2" introduction instead of opening
                    // the panel. After that, stress above 70 blocks lessons with "tokkun10":
                    // stress 71 is refused, while 70 still opens the panel.
                    if (GManager.instance.lesShokai == 0)
                    {
                        GManager.instance.gameState = "talk";
                        canvas.SendMessage("curHyozi", -1);
                        GManager.instance.lesShokai = 1;
                        flowchart.SendFungusMessage("story2");
                    }
                    else if (GManager.instance.stress > 70)
                    {
                        GManager.instance.gameState = "talk";
                        canvas.SendMessage("curHyozi", -1);
                        flowchart.SendFungusMessage("tokkun10");
                    }
                    else
                    {
                        GManager.instance.gameState = "lesson";
                        canvas.SendMessage("lessonOn", 1);
                    }
                }
                if (GManager.instance.selectKekka == 1) //バトル
                {
                    // Battle only starts the "battle" conversation from here. No scene name is set
                    // on this path.
                    canvas.SendMessage("curHyozi", -1);
                    GManager.instance.gameState = "talk";
                    flowchart.SendFungusMessage("battle");
                }
                if (GManager.instance.selectKekka == 2) //デート
                {
                    // The first date choice plays the "story3" introduction once, and dateShokai
                    // stops it from repeating. Later choices open the date panel in state "date".
                    if (GManager.instance.dateShokai == 0)
                    {
                        GManager.instance.gameState = "talk";
                        GManager.instance.dateShokai = 1;
                        canvas.SendMessage("curHyozi", -1);
                        flowchart.SendFungusMessage("story3");
                    }
                    else
                    {
                        GManager.instance.gameState = "date";
                        canvas.SendMessage("DateOn", 1);
                    }
                }
                if (GManager.instance.selectKekka == 3) //おやすみ
                {
                    // With life under 100, rest starts "haigo" and returns at once. That skips
                    // both hiding the cursor and the selection reset with code 99. Otherwise the
                    // "tokkun11" talk plays.
                    if (GManager.instance.life < 100) //命が100年
                    {
                        GManager.instance.gameState = "talk";
                        flowchart.SendFungusMessage("haigo");
                        return;
                    }
                    GManager.instance.gameState = "talk";
                    canvas.SendMessage("curHyozi", -1);
                    flowchart.SendFungusMessage("tokkun11");
                }
                if (GManager.instance.selectKekka == 4) //システム
                {
                    // Opens the system panel; its entries are handled in the "system" branch
                    // further down.
                    GManager.instance.gameState = "system";
                    canvas.SendMessage("SystemOn", 1);
                }

                //選択をクリア
                canvas.SendMessage("SelectKey", 99);
                return;
            }
            else if (GManager.instance.gameState == "lesson") //レッスン画面
            {
                // Advanced lessons 4–7 need MaxHp 70, Gts 20, Pow 40 and Lck 20. These are the
                // thresholds at which nextDay announces each unlock. Below a threshold only the
                // rejection sound plays, and state, panels and stats stay unchanged.
                if (GManager.instance.selectKekka == 4 && GManager.instance.MaxHp < 70)
                {
                    audioSource.PlayOneShot(Booo);
                    return;
                }
                if (GManager.instance.selectKekka == 5 && GManager.instance.Gts < 20)
                {
                    audioSource.PlayOneShot(Booo);
                    return;
                }
                if (GManager.instance.selectKekka == 6 && GManager.instance.Pow < 40)
                {
                    audioSource.PlayOneShot(Booo);
                    return;
                }
                if (GManager.instance.selectKekka == 7 && GManager.instance.Lck < 20)
                {
                    audioSource.PlayOneShot(Booo);
                    return;
                }

                // From here the lesson is committed. Portrait, lesson panel and cursor are hidden,
                // the state becomes "talk", and nextDay 1 schedules the night once the talk
                // returns to "main".
                GManager.instance.gameState = "talk";
                canvas.SendMessage("StandPic", -1);
                canvas.SendMessage("lessonOn", -1);
                canvas.SendMessage("curHyozi", -1);
                GManager.instance.nextDay = 1;

                // Each character has its own table: chaID 1, chaID 2, and every other value in the
                // final else. In each, a one-off story event is tried first and otherwise a die
                // roll picks one of three outcomes.
                if (GManager.instance.chaID == 1) //モモ
                {
                    // The arute event replaces the normal lesson once. momo[8,1] records that it
                    // happened, so later lessons with arute above zero fall through to the roll.
                    // Choices 3 and 7 share that one flag, so only one of the two events can ever
                    // play.
                    if (GManager.instance.selectKekka == 3 && GManager.instance.arute > 0 && GManager.instance.momo[8, 1] == 0)
                    {
                        GManager.instance.momo[8, 1] = 1;
                        GManager.instance.Lck += 3;
                        GManager.instance.stress += 2;
                        flowchart.SendFungusMessage("EVarute");
                    }
                    else if (GManager.instance.selectKekka == 7 && GManager.instance.arute > 0 && GManager.instance.momo[8, 1] == 0)
                    {
                        GManager.instance.momo[8, 1] = 1;
                        GManager.instance.Lck += 5;
                        GManager.instance.MaxHp -= 3;
                        GManager.instance.stress += 5;
                        flowchart.SendFungusMessage("EVarute2");
                    }
                    else
                    {
                        // Luck narrows the die. Lck of 20 or less rolls 1–6, 21–40 rolls 1–5, and
                        // above 40 rolls 1–4. A roll of 5 or more selects "-3", the smallest gain
                        // with the most stress, so at Lck 45 only "-2" (3–4) and "-1" (1–2)
                        // remain.
                        int random_num = Random.Range(1, 7); //1～6
                        if (GManager.instance.Lck > 20) random_num = Random.Range(1, 6); //1～5
                        if (GManager.instance.Lck > 40) random_num = Random.Range(1, 5); //1～4

                        // tok names the Fungus block as the choice index plus one. Choice 2 with a
                        // roll of 4 therefore sends "tokkun3-2".
                        float tok = GManager.instance.selectKekka + 1;

                        if (random_num >= 5)
                        {
                            // Choices 0–3 raise a single stat. Choices 4–7 raise the same stat
                            // more but lower another and add more stress; for example, choice 4
                            // trades one Pow for MaxHp.
                            if (GManager.instance.selectKekka == 0) { GManager.instance.MaxHp += 1; GManager.instance.stress += 5; }
                            if (GManager.instance.selectKekka == 1) { GManager.instance.Gts += 1; GManager.instance.stress += 5; }
                            if (GManager.instance.selectKekka == 2) { GManager.instance.Pow += 1; GManager.instance.stress += 5; }
                            if (GManager.instance.selectKekka == 3) { GManager.instance.Lck += 1; GManager.instance.stress += 5; }
                            if (GManager.instance.selectKekka == 4) { GManager.instance.MaxHp += 3; GManager.instance.Pow -= 1; GManager.instance.stress += 12; }
                            if (GManager.instance.selectKekka == 5) { GManager.instance.Gts += 1; GManager.instance.Lck -= 1; GManager.instance.stress += 12; }
                            if (GManager.instance.selectKekka == 6) { GManager.instance.Pow += 3; GManager.instance.Gts -= 1; GManager.instance.stress += 12; }
                            if (GManager.instance.selectKekka == 7) { GManager.instance.Lck += 2; GManager.instance.MaxHp -= 3; GManager.instance.stress += 12; }
                            flowchart.SendFungusMessage("tokkun" + tok.ToString() + "-3");
                        }
                        else if (random_num >= 3)
                        {
                            if (GManager.instance.selectKekka == 0) { GManager.instance.MaxHp += 5; GManager.instance.stress += 2; }
                            if (GManager.instance.selectKekka == 1) { GManager.instance.Gts += 3; GManager.instance.stress += 2; }
                            if (GManager.instance.selectKekka == 2) { GManager.instance.Pow += 3; GManager.instance.stress += 2; }
                            if (GManager.instance.selectKekka == 3) { GManager.instance.Lck += 3; GManager.instance.stress += 2; }
                            // In this middle band choice 4 gives MaxHp +10 for 5 stress, against
                            // +3 for 12 stress in the "-3" band above.
                            if (GManager.instance.selectKekka == 4) { GManager.instance.MaxHp += 10; GManager.instance.Pow -= 1; GManager.instance.stress += 5; }
                            if (GManager.instance.selectKekka == 5) { GManager.instance.Gts += 5; GManager.instance.Lck -= 1; GManager.instance.stress += 5; }
                            if (GManager.instance.selectKekka == 6) { GManager.instance.Pow += 5; GManager.instance.Gts -= 1; GManager.instance.stress += 5; }
                            if (GManager.instance.selectKekka == 7) { GManager.instance.Lck += 5; GManager.instance.MaxHp -= 3; GManager.instance.stress += 5; }
                            flowchart.SendFungusMessage("tokkun" + tok.ToString() + "-2");
                        }
                        else
                        {
                            if (GManager.instance.selectKekka == 0) { GManager.instance.MaxHp += 3; GManager.instance.stress += 3; }
                            if (GManager.instance.selectKekka == 1) { GManager.instance.Gts += 2; GManager.instance.stress += 3; }
                            if (GManager.instance.selectKekka == 2) { GManager.instance.Pow += 2; GManager.instance.stress += 3; }
                            if (GManager.instance.selectKekka == 3) { GManager.instance.Lck += 2; GManager.instance.stress += 3; }
                            if (GManager.instance.selectKekka == 4) { GManager.instance.MaxHp += 5; GManager.instance.Pow -= 1; GManager.instance.stress += 8; }
                            if (GManager.instance.selectKekka == 5) { GManager.instance.Gts += 3; GManager.instance.Lck -= 1; GManager.instance.stress += 8; }
                            if (GManager.instance.selectKekka == 6) { GManager.instance.Pow += 5; GManager.instance.Gts -= 1; GManager.instance.stress += 8; }
                            if (GManager.instance.selectKekka == 7) { GManager.instance.Lck += 3; GManager.instance.MaxHp -= 3; GManager.instance.stress += 8; }
                            flowchart.SendFungusMessage("tokkun" + tok.ToString() + "-1");
                        }
                    }
                }
                else if (GManager.instance.chaID == 2) //エミ
                {
                    // For this character, ruru at 10 turns choice 2 or 6 into a one-off Pow event.
                    // emy[7,1] records it, and both choices share that flag.
                    if (GManager.instance.selectKekka == 2 && GManager.instance.ruru == 10 && GManager.instance.emy[7, 1] == 0)
                    {
                        GManager.instance.emy[7, 1] = 1;
                        GManager.instance.Pow += 5;
                        GManager.instance.stress += 1;
                        flowchart.SendFungusMessage("EVruru");
                    }
                    else if (GManager.instance.selectKekka == 6 && GManager.instance.ruru == 10 && GManager.instance.emy[7, 1] == 0)
                    {
                        GManager.instance.emy[7, 1] = 1;
                        GManager.instance.Pow += 10;
                        GManager.instance.Gts -= 1;
                        GManager.instance.stress += 3;
                        flowchart.SendFungusMessage("EVruru2");
                    }
                    else
                    {
                        // Emi uses the same luck-narrowed roll but a wider middle band: 2–4 gives
                        // "-2" and only 1 gives "-1". With Lck above 40 the odds are 3 in 4 for
                        // "-2", and "-3" cannot occur.
                        int random_num = Random.Range(1, 7); //1～6
                        if (GManager.instance.Lck > 20) random_num = Random.Range(1, 6); //1～5
                        if (GManager.instance.Lck > 40) random_num = Random.Range(1, 5); //1～4

                        float tok = GManager.instance.selectKekka + 1;

                        if (random_num >= 5)
                        {
                            if (GManager.instance.selectKekka == 0) { GManager.instance.MaxHp += 1; GManager.instance.stress += 5; }
                            if (GManager.instance.selectKekka == 1) { GManager.instance.Gts += 1; GManager.instance.stress += 5; }
                            // Emi's Pow lessons (choices 2 and 6) cost less stress than her other
                            // lessons in every band.
                            if (GManager.instance.selectKekka == 2) { GManager.instance.Pow += 2; GManager.instance.stress += 3; }
                            if (GManager.instance.selectKekka == 3) { GManager.instance.Lck += 1; GManager.instance.stress += 5; }
                            if (GManager.instance.selectKekka == 4) { GManager.instance.MaxHp += 3; GManager.instance.Pow -= 1; GManager.instance.stress += 12; }
                            if (GManager.instance.selectKekka == 5) { GManager.instance.Gts += 1; GManager.instance.Lck -= 1; GManager.instance.stress += 12; }
                            if (GManager.instance.selectKekka == 6) { GManager.instance.Pow += 4; GManager.instance.Gts -= 1; GManager.instance.stress += 8; }
                            if (GManager.instance.selectKekka == 7) { GManager.instance.Lck += 2; GManager.instance.MaxHp -= 3; GManager.instance.stress += 12; }
                            flowchart.SendFungusMessage("tokkun" + tok.ToString() + "-3");
                        }
                        else if (random_num >= 2)
                        {
                            if (GManager.instance.selectKekka == 0) { GManager.instance.MaxHp += 3; GManager.instance.stress += 2; }
                            if (GManager.instance.selectKekka == 1) { GManager.instance.Gts += 3; GManager.instance.stress += 2; }
                            if (GManager.instance.selectKekka == 2) { GManager.instance.Pow += 5; GManager.instance.stress += 1; }
                            if (GManager.instance.selectKekka == 3) { GManager.instance.Lck += 3; GManager.instance.stress += 2; }
                            if (GManager.instance.selectKekka == 4) { GManager.instance.MaxHp += 7; GManager.instance.Pow -= 1; GManager.instance.stress += 5; }
                            if (GManager.instance.selectKekka == 5) { GManager.instance.Gts += 5; GManager.instance.Lck -= 1; GManager.instance.stress += 5; }
                            if (GManager.instance.selectKekka == 6) { GManager.instance.Pow += 10; GManager.instance.Gts -= 1; GManager.instance.stress += 3; }
                            if (GManager.instance.selectKekka == 7) { GManager.instance.Lck += 5; GManager.instance.MaxHp -= 3; GManager.instance.stress += 5; }
                            flowchart.SendFungusMessage("tokkun" + tok.ToString() + "-2");
                        }
                        else
                        {
                            if (GManager.instance.selectKekka == 0) { GManager.instance.MaxHp += 2; GManager.instance.stress += 3; }
                            if (GManager.instance.selectKekka == 1) { GManager.instance.Gts += 2; GManager.instance.stress += 3; }
                            if (GManager.instance.selectKekka == 2) { GManager.instance.Pow += 3; GManager.instance.stress += 2; }
                            if (GManager.instance.selectKekka == 3) { GManager.instance.Lck += 2; GManager.instance.stress += 3; }
                            if (GManager.instance.selectKekka == 4) { GManager.instance.MaxHp += 4; GManager.instance.Pow -= 1; GManager.instance.stress += 8; }
                            if (GManager.instance.selectKekka == 5) { GManager.instance.Gts += 3; GManager.instance.Lck -= 1; GManager.instance.stress += 8; }
                            if (GManager.instance.selectKekka == 6) { GManager.instance.Pow += 7; GManager.instance.Gts -= 1; GManager.instance.stress += 5; }
                            if (GManager.instance.selectKekka == 7) { GManager.instance.Lck += 3; GManager.instance.MaxHp -= 3; GManager.instance.stress += 8; }
                            flowchart.SendFungusMessage("tokkun" + tok.ToString() + "-1");
                        }
                    }
                }
                else //珊瑚
                {
                    // The final else covers every chaID other than 1 and 2. Its arute event fires
                    // on the MaxHp choices 0 and 4, which share san[8,1].
                    if (GManager.instance.selectKekka == 0 && GManager.instance.arute > 0 && GManager.instance.san[8, 1] == 0)
                    {
                        GManager.instance.san[8, 1] = 1;
                        GManager.instance.MaxHp += 7;
                        GManager.instance.stress += 3;
                        flowchart.SendFungusMessage("EVarute");
                    }
                    else if (GManager.instance.selectKekka == 4 && GManager.instance.arute > 0 && GManager.instance.san[8, 1] == 0)
                    {
                        GManager.instance.san[8, 1] = 1;
                        GManager.instance.MaxHp += 12;
                        GManager.instance.Pow -= 1;
                        GManager.instance.stress += 7;
                        flowchart.SendFungusMessage("EVarute2");
                    }
                    else
                    {
                        // This table has the largest gains and the heaviest stress. At the base
                        // roll choice 0 gives MaxHp +2, +7 or +4 for "-3", "-2" or "-1", with
                        // stress +7, +3 or +4.
                        int random_num = Random.Range(1, 7); //1～6
                        if (GManager.instance.Lck > 20) random_num = Random.Range(1, 6); //1～5
                        if (GManager.instance.Lck > 40) random_num = Random.Range(1, 5); //1～4

                        float tok = GManager.instance.selectKekka + 1;

                        if (random_num >= 5)
                        {
                            if (GManager.instance.selectKekka == 0) { GManager.instance.MaxHp += 2; GManager.instance.stress += 7; }
                            if (GManager.instance.selectKekka == 1) { GManager.instance.Gts += 2; GManager.instance.stress += 7; }
                            if (GManager.instance.selectKekka == 2) { GManager.instance.Pow += 2; GManager.instance.stress += 7; }
                            if (GManager.instance.selectKekka == 3) { GManager.instance.Lck += 2; GManager.instance.stress += 7; }
                            // Advanced lessons in this table cost up to 3 of the traded stat and
                            // 15 stress on a "-3" roll.
                            if (GManager.instance.selectKekka == 4) { GManager.instance.MaxHp += 3; GManager.instance.Pow -= 3; GManager.instance.stress += 15; }
                            if (GManager.instance.selectKekka == 5) { GManager.instance.Gts += 3; GManager.instance.Lck -= 3; GManager.instance.stress += 15; }
                            if (GManager.instance.selectKekka == 6) { GManager.instance.Pow += 3; GManager.instance.Gts -= 3; GManager.instance.stress += 15; }
                            if (GManager.instance.selectKekka == 7) { GManager.instance.Lck += 3; GManager.instance.MaxHp -= 5; GManager.instance.stress += 15; }
                            flowchart.SendFungusMessage("tokkun" + tok.ToString() + "-3");
                        }
                        else if (random_num >= 3)
                        {
                            if (GManager.instance.selectKekka == 0) { GManager.instance.MaxHp += 7; GManager.instance.stress += 3; }
                            if (GManager.instance.selectKekka == 1) { GManager.instance.Gts += 5; GManager.instance.stress += 3; }
                            if (GManager.instance.selectKekka == 2) { GManager.instance.Pow += 5; GManager.instance.stress += 3; }
                            if (GManager.instance.selectKekka == 3) { GManager.instance.Lck += 4; GManager.instance.stress += 3; }
                            if (GManager.instance.selectKekka == 4) { GManager.instance.MaxHp += 12; GManager.instance.Pow -= 1; GManager.instance.stress += 7; }
                            if (GManager.instance.selectKekka == 5) { GManager.instance.Gts += 8; GManager.instance.Lck -= 1; GManager.instance.stress += 7; }
                            if (GManager.instance.selectKekka == 6) { GManager.instance.Pow += 8; GManager.instance.Gts -= 1; GManager.instance.stress += 7; }
                            if (GManager.instance.selectKekka == 7) { GManager.instance.Lck += 8; GManager.instance.MaxHp -= 3; GManager.instance.stress += 7; }
                            flowchart.SendFungusMessage("tokkun" + tok.ToString() + "-2");
                        }
                        else
                        {
                            if (GManager.instance.selectKekka == 0) { GManager.instance.MaxHp += 4; GManager.instance.stress += 4; }
                            if (GManager.instance.selectKekka == 1) { GManager.instance.Gts += 3; GManager.instance.stress += 4; }
                            if (GManager.instance.selectKekka == 2) { GManager.instance.Pow += 3; GManager.instance.stress += 4; }
                            if (GManager.instance.selectKekka == 3) { GManager.instance.Lck += 3; GManager.instance.stress += 4; }
                            if (GManager.instance.selectKekka == 4) { GManager.instance.MaxHp += 7; GManager.instance.Pow -= 2; GManager.instance.stress += 10; }
                            if (GManager.instance.selectKekka == 5) { GManager.instance.Gts += 5; GManager.instance.Lck -= 2; GManager.instance.stress += 10; }
                            if (GManager.instance.selectKekka == 6) { GManager.instance.Pow += 7; GManager.instance.Gts -= 2; GManager.instance.stress += 10; }
                            if (GManager.instance.selectKekka == 7) { GManager.instance.Lck += 5; GManager.instance.MaxHp -= 3; GManager.instance.stress += 10; }
                            flowchart.SendFungusMessage("tokkun" + tok.ToString() + "-1");
                        }
                    }
                }
            }
            else if (GManager.instance.gameState == "date") //デート画面
            {
                //お金が足りない
                if (GManager.instance.listDate[GManager.instance.selectKekka] > GManager.instance.money)
                {
                    audioSource.PlayOneShot(Booo);
                    return;
                }

                // Money is deducted only once the cost check has passed, so a date never takes
                // more than the money held.
                GManager.instance.money -= GManager.instance.listDate[GManager.instance.selectKekka];

                // The date is committed like a lesson. Panels close, the state becomes "talk", and
                // nextDay 1 schedules the night after the talk.
                GManager.instance.gameState = "talk";
                canvas.SendMessage("StandPic", -1);
                canvas.SendMessage("DateOn", -1);
                canvas.SendMessage("curHyozi", -1);
                GManager.instance.nextDay = 1;


                if (GManager.instance.chaID == 1) //モモ
                {
                    // Stats change before the scene is chosen, so the stress test below already
                    // sees the lowered value. For example, stress 80 on choice 3 drops to 50, and
                    // the normal "date4" plays.
                    if (GManager.instance.selectKekka == 0) { GManager.instance.stress -= 8; GManager.instance.love += 1; }
                    if (GManager.instance.selectKekka == 1) { GManager.instance.love += 4; GManager.instance.stress -= 20; GManager.instance.stress -= 20; }
                    if (GManager.instance.selectKekka == 2) { GManager.instance.love += 6; GManager.instance.stress -= 28; }
                    if (GManager.instance.selectKekka == 3) { GManager.instance.love += 3; GManager.instance.stress -= 30; }
                    if (GManager.instance.selectKekka == 4) { GManager.instance.love += 3; GManager.instance.stress -= 35;  }
                    // Choice 5 also marks an Album entry: 7 for this character, 8 and 9 in the
                    // other two branches.
                    if (GManager.instance.selectKekka == 5) { GManager.instance.Album[7] = 1; GManager.instance.love += 10; GManager.instance.stress -= 45; }

                    float tok = GManager.instance.selectKekka + 1;

                    // Stress still above 74 after the date plays the "-2" variant and blocks every
                    // special event below. Otherwise the first matching special event wins, and
                    // the plain "date" scene is the fallback.
                    if (GManager.instance.stress > 74)
                    {
                        flowchart.SendFungusMessage("date" + tok.ToString() + "-2");
                    }
                    else if (GManager.instance.selectKekka == 1 && GManager.instance.momo[4, 0] == 1 && GManager.instance.momo[5, 0] == 0)
                    {
                        GManager.instance.momo[5, 0] = 1;
                        GManager.instance.Album[15] = 1; //モデファン
                        SoundManager.soundManager.StopBgm();
                        flowchart.SendFungusMessage("love5");
                    }
                    else if (GManager.instance.selectKekka == 0 && GManager.instance.momo[5, 0] == 0 && GManager.instance.arute == 10)
                    {
                        SoundManager.soundManager.StopBgm();
                        GManager.instance.end = 2;
                        flowchart.SendFungusMessage("love6");
                    }
                    else if (GManager.instance.selectKekka == 0 && GManager.instance.momo[5, 0] == 1 && GManager.instance.arute == 10)
                    {
                        SoundManager.soundManager.StopBgm();
                        GManager.instance.end = 2;
                        GManager.instance.Album[16] = 1; //さいご
                        flowchart.SendFungusMessage("love6-2");
                    }
                    else if (GManager.instance.selectKekka == 2 && GManager.instance.nyami == 10 && GManager.instance.momo[6, 1] == 0)
                    {
                        GManager.instance.momo[6, 1] = 1;
                        flowchart.SendFungusMessage("EVnyami");
                    }
                    else if (GManager.instance.selectKekka == 0 && GManager.instance.ruru == 10 && GManager.instance.momo[7, 1] == 0)
                    {
                        GManager.instance.momo[7, 1] = 1;
                        flowchart.SendFungusMessage("EVruru");
                    }
                    else
                    {
                        flowchart.SendFungusMessage("date" + tok.ToString());
                    }
                }
                else if (GManager.instance.chaID == 2) //エミ
                {
                    // Emi's dates give little love: none for choice 0, 1 for choices 1–4 and 3 for
                    // choice 5. The stress relief is similar to the other tables.
                    if (GManager.instance.selectKekka == 0) { GManager.instance.stress -= 8; }
                    if (GManager.instance.selectKekka == 1) { GManager.instance.love += 1; GManager.instance.stress -= 14; }
                    if (GManager.instance.selectKekka == 2) { GManager.instance.love += 1; GManager.instance.stress -= 20; }
                    if (GManager.instance.selectKekka == 3) { GManager.instance.love += 1; GManager.instance.stress -= 25; }
                    if (GManager.instance.selectKekka == 4) { GManager.instance.love += 1; GManager.instance.stress -= 30; }
                    if (GManager.instance.selectKekka == 5) { GManager.instance.Album[8] = 1; GManager.instance.love += 3; GManager.instance.stress -= 40; }

                    float tok = GManager.instance.selectKekka + 1;

                    if (GManager.instance.stress > 74)
                    {
                        flowchart.SendFungusMessage("date" + tok.ToString() + "-2");
                    }
                    else if (GManager.instance.selectKekka == 3 && GManager.instance.emy[4, 0] == 1 && GManager.instance.emy[5, 0] == 0)
                    {
                        GManager.instance.emy[5, 0] = 1;
                        GManager.instance.Album[17] = 1; //エミファン
                        SoundManager.soundManager.StopBgm();
                        flowchart.SendFungusMessage("love5");
                    }
                    else if (GManager.instance.selectKekka == 0 && GManager.instance.emy[5, 0] == 0 && GManager.instance.arute == 10)
                    {
                        SoundManager.soundManager.StopBgm();
                        GManager.instance.end = 2;
                        flowchart.SendFungusMessage("love6");
                    }
                    else if (GManager.instance.selectKekka == 0 && GManager.instance.emy[5, 0] == 1 && GManager.instance.arute == 10)
                    {
                        SoundManager.soundManager.StopBgm();
                        GManager.instance.end = 2;
                        GManager.instance.Album[18] = 1; //さいご
                        flowchart.SendFungusMessage("love6-2");
                    }
                    else if (GManager.instance.selectKekka == 0 && GManager.instance.nyami == 10 && GManager.instance.emy[6, 1] == 0)
                    {
                        GManager.instance.emy[6, 1] = 1;
                        flowchart.SendFungusMessage("EVnyami");
                    }
                    else if (GManager.instance.selectKekka == 1 && GManager.instance.arute > 0 && GManager.instance.emy[8, 1] == 0)
                    {
                        GManager.instance.emy[8, 1] = 1;
                        flowchart.SendFungusMessage("EVarute");
                    }
                    else
                    {
                        flowchart.SendFungusMessage("date" + tok.ToString());
                    }
                }
                else //珊瑚
                {
                    // This table gives steady love, 2 to 10, with stress relief from 8 up to 45.
                    if (GManager.instance.selectKekka == 0) { GManager.instance.stress -= 8; GManager.instance.love += 2; }
                    if (GManager.instance.selectKekka == 1) { GManager.instance.stress -= 16; GManager.instance.love += 4; }
                    if (GManager.instance.selectKekka == 2) { GManager.instance.stress -= 22; GManager.instance.love += 4;  }
                    if (GManager.instance.selectKekka == 3) { GManager.instance.love += 6; GManager.instance.stress -= 30; }
                    if (GManager.instance.selectKekka == 4) { GManager.instance.love += 8; GManager.instance.stress -= 40; }
                    if (GManager.instance.selectKekka == 5) { GManager.instance.Album[9] = 1; GManager.instance.love += 10; GManager.instance.stress -= 45; }

                    float tok = GManager.instance.selectKekka + 1;

                    if (GManager.instance.stress > 74)
                    {
                        flowchart.SendFungusMessage("date" + tok.ToString() + "-2");
                    }
                    else if (GManager.instance.selectKekka == 4 && GManager.instance.san[4, 0] == 1 && GManager.instance.san[5, 0] == 0)
                    {
                        GManager.instance.san[5, 0] = 1;
                        GManager.instance.Album[19] = 1; //サンファン
                        SoundManager.soundManager.StopBgm();
                        flowchart.SendFungusMessage("love5");
                    }
                    else if (GManager.instance.selectKekka == 0 && GManager.instance.san[5, 0] == 0 && GManager.instance.arute == 10)
                    {
                        SoundManager.soundManager.StopBgm();
                        GManager.instance.end = 2;
                        flowchart.SendFungusMessage("love6");
                    }
                    else if (GManager.instance.selectKekka == 0 && GManager.instance.san[5, 0] == 1 && GManager.instance.arute == 10)
                    {
                        SoundManager.soundManager.StopBgm();
                        GManager.instance.end = 2;
                        GManager.instance.Album[20] = 1; //さいご
                        flowchart.SendFungusMessage("love6-2");
                    }
                    else if (GManager.instance.selectKekka == 1 && GManager.instance.nyami == 10 && GManager.instance.san[6, 1] == 0)
                    {
                        GManager.instance.san[6, 1] = 1;
                        flowchart.SendFungusMessage("EVnyami");
                    }
                    else if (GManager.instance.selectKekka == 4 && GManager.instance.ruru == 10 && GManager.instance.san[7, 1] == 0)
                    {
                        GManager.instance.san[7, 1] = 1;
                        flowchart.SendFungusMessage("EVruru");
                    }
                    else
                    {
                        flowchart.SendFungusMessage("date" + tok.ToString());
                    }
                }
            }
            else if (GManager.instance.gameState == "gengo") //言語
            {
                // The language index comes straight from the selection. Judging by the report
                // text, 0 is Japanese, 1 English, 2 Chinese and 3 Korean. Lan is the suffix added
                // to scene names, and any index above 3 leaves Lan as it was.
                GManager.instance.Language = GManager.instance.selectKekka;
                GManager.instance.gameState = "talk";

                // The language panel and cursor close before the confirmation talk starts.
                canvas.SendMessage("SystemLan", -1);
                canvas.SendMessage("curHyozi", -1);


                if (GManager.instance.Language == 0)
                {
                    GManager.instance.Lan = "";
                    flowchart.SendFungusMessage("gengo1");
                }
                if (GManager.instance.Language == 1)
                {
                    GManager.instance.Lan = "L2";
                    flowchart.SendFungusMessage("gengo2");
                }
                if (GManager.instance.Language == 2)
                {
                    GManager.instance.Lan = "L3";
                    flowchart.SendFungusMessage("gengo3");
                }
                if (GManager.instance.Language == 3)
                {
                    GManager.instance.Lan = "L4";
                    flowchart.SendFungusMessage("gengo4");
                }

                // nextScene becomes "myRoom", followed by chaID when chaID is 2 or more, followed
                // by the suffix. chaID 3 with Language 1 gives "myRoom3L2", and chaID 1 with
                // Language 0 gives just "myRoom". talkEnd loads this name when the talk ends, and
                // FixedUpdate skips it.
                GManager.instance.nextScene = "myRoom";

                if (GManager.instance.chaID >= 2)
                {
                    GManager.instance.nextScene += GManager.instance.chaID.ToString() + GManager.instance.Lan;
                }
                else
                {
                    GManager.instance.nextScene += GManager.instance.Lan;
                }
            }
            else if (GManager.instance.gameState == "title") //タイトル
            {
                // Confirming entry 0 loads the title scene at once, without the music stop or
                // hosyu check done in titleEnd. Any other entry closes the panel and resets the
                // selection.
                if (GManager.instance.selectKekka == 0)
                {
                    SceneManager.LoadScene("Title");
                }
                else
                {
                    canvas.SendMessage("SystemTl", -1);
                    canvas.SendMessage("SelectKey", -1);
                }
            }
            else if (GManager.instance.gameState == "system") //システム
            {
                if (GManager.instance.selectKekka == 0) //バトル実装 非表示の場合　現在値0
                {
                    audioSource.PlayOneShot(Booo);
                }
                if (GManager.instance.selectKekka == 1) //言語
                {
                    // Moves from the system panel to the language panel; Cancel in state "gengo"
                    // closes that panel.
                    GManager.instance.gameState = "gengo";
                    canvas.SendMessage("SystemOn", -1);
                    canvas.SendMessage("SystemLan", 1);
                }
                if (GManager.instance.selectKekka == 2) //画面モード
                {
                    // window mirrors the fullscreen flag, so each Submit toggles it. 0 becomes
                    // fullscreen and 1, and 1 becomes windowed and 0.
                    if (GManager.instance.window == 0)
                    {
                        Screen.fullScreen = true;
                        GManager.instance.window = 1;
                    }
                    else
                    {
                        Screen.fullScreen = false;
                        GManager.instance.window = 0;
                    }
                }
                if (GManager.instance.selectKekka == 3) //ステータス
                {
                    // The status screen is a Fungus talk, so the state becomes "talk" and input
                    // stops until it ends.
                    GManager.instance.gameState = "talk";
                    flowchart.SendFungusMessage("status");
                }
                if (GManager.instance.selectKekka == 4) //タイトルへ
                {
                    // The system panel is swapped for the title-confirm panel, which the "title"
                    // branch above then handles.
                    GManager.instance.gameState = "title";
                    canvas.SendMessage("SystemOn", -1);
                    canvas.SendMessage("SystemTl", 1);
                }
            }
        }

        //戻る
        if (Input.GetButtonDown("Cancel") && GManager.instance.gameState != "main")
        {
            // Cancel closes only the panel that matches the current state and resets the selection
            // with code -1; gameState itself is left as it is. Cancel in "main" is ignored, and in
            // "talk" or "stop" Update has already returned.
            if (GManager.instance.gameState == "lesson") canvas.SendMessage("lessonOn", -1);
            if (GManager.instance.gameState == "date") canvas.SendMessage("DateOn", -1);
            if (GManager.instance.gameState == "system") canvas.SendMessage("SystemOn", -1);
            if (GManager.instance.gameState == "gengo") canvas.SendMessage("SystemLan", -1);
            if (GManager.instance.gameState == "title") canvas.SendMessage("SystemTl", -1);

            canvas.SendMessage("SelectKey", -1);
            return;
        }
    }




    /// <summary>
    /// Only sets nextScene. FixedUpdate then sees a non-empty name without "myRoom" and loads the
    /// "Loading" scene.
    /// </summary>
    private void haigoOk()
    {
        GManager.instance.nextScene = "ChaSele";
        return;
    }

    /// <summary>
    /// Lesson background. A basic lesson and its advanced form (choices k and k+4) share one
    /// animation, and the particle for the current season is switched on.
    /// </summary>
    private void perSet()
    {
        if (GManager.instance.selectKekka == 0 || GManager.instance.selectKekka == 4)
        {
            haikei.GetComponent<Animator>().Play("tokkun4");
        }
        if (GManager.instance.selectKekka == 1 || GManager.instance.selectKekka == 5)
        {
            haikei.GetComponent<Animator>().Play("tokkun3");
        }
        if (GManager.instance.selectKekka == 2 || GManager.instance.selectKekka == 6)
        {
            haikei.GetComponent<Animator>().Play("tokkun");
        }
        if (GManager.instance.selectKekka == 3 || GManager.instance.selectKekka == 7)
        {
            haikei.GetComponent<Animator>().Play("tokkun2");
        }
        // Exactly one particle matches dateM 0–3, and talkEnd switches it off again.
        if (GManager.instance.dateM == 0) Particle1.gameObject.SetActive(true);
        if (GManager.instance.dateM == 1) Particle2.gameObject.SetActive(true);
        if (GManager.instance.dateM == 2) Particle3.gameObject.SetActive(true);
        if (GManager.instance.dateM == 3) Particle4.gameObject.SetActive(true);
    }

    /// <summary>
    /// Date background, with one animation per choice 0–5. Season particles are shown only for
    /// choices 0 and 5.
    /// </summary>
    private void perSet2()
    {
        if (GManager.instance.selectKekka == 0)
        {
            haikei.GetComponent<Animator>().Play("date3");
        }
        if (GManager.instance.selectKekka == 1)
        {
            haikei.GetComponent<Animator>().Play("date2");
        }
        if (GManager.instance.selectKekka == 2)
        {
            haikei.GetComponent<Animator>().Play("date1");
        }
        if (GManager.instance.selectKekka == 3)
        {
            haikei.GetComponent<Animator>().Play("date4");
        }
        if (GManager.instance.selectKekka == 4)
        {
            haikei.GetComponent<Animator>().Play("date6");
        }
        if (GManager.instance.selectKekka == 5)
        {
            haikei.GetComponent<Animator>().Play("date5");
        }
        if (GManager.instance.selectKekka == 0 || GManager.instance.selectKekka == 5)
        {
            if (GManager.instance.dateM == 0) Particle1.gameObject.SetActive(true);
            if (GManager.instance.dateM == 1) Particle2.gameObject.SetActive(true);
            if (GManager.instance.dateM == 2) Particle3.gameObject.SetActive(true);
            if (GManager.instance.dateM == 3) Particle4.gameObject.SetActive(true);
        }


    }

    /// <summary>
    /// The love gain differs by character: 3 for chaID 1, 6 for chaID 2, and 1 for every other
    /// value.
    /// </summary>
    private void lovePlus()
    {
        if (GManager.instance.chaID == 1) //モモ
        {
            GManager.instance.love += 3;
        }
        else if (GManager.instance.chaID == 2) //エミ
        {
            GManager.instance.love += 6;
        }
        else //珊瑚
        {
            GManager.instance.love += 1;
        }
    }

    /// <summary>
    /// A fixed step of 3 on the shared love value, with no clamping here.
    /// </summary>
    private void loveSub()
    {
        GManager.instance.love -= 3;
    }

    /// <summary>
    /// A fixed step of 3 on hate; nextDay tests hate above 50, above 75 and above 99.
    /// </summary>
    private void hatePlus()
    {
        GManager.instance.hate += 3;
    }


    /// <summary>
    /// Reopens the lesson panel with cursor mode 2 and state "lesson". Unlike the Submit path, it
    /// does not set nextDay.
    /// </summary>
    private void lessonGo()
    {
        GManager.instance.gameState = "lesson";
        canvas.SendMessage("curHyozi", 2);
        canvas.SendMessage("lessonOn", 1);
    }

    /// <summary>
    /// The date counterpart of lessonGo: same cursor mode, and state "date".
    /// </summary>
    private void dateGo()
    {
        GManager.instance.gameState = "date";
        canvas.SendMessage("curHyozi", 2);
        canvas.SendMessage("DateOn", 1);
    }

    /// <summary>
    /// Ends any talk. Particles go off, the system panel closes and the state returns to "main".
    /// While a lesson or date has left nextDay at 1, the cursor and portrait stay hidden, and the
    /// next Update starts the night coroutine instead.
    /// </summary>
    private void talkEnd()
    {
        Particle1.gameObject.SetActive(false);
        Particle2.gameObject.SetActive(false);
        Particle3.gameObject.SetActive(false);
        Particle4.gameObject.SetActive(false);
        canvas.SendMessage("SystemOn", -1);
        if (GManager.instance.nextDay == 0)
        {
            canvas.SendMessage("curHyozi", 1);
            canvas.SendMessage("StandPic", 1);
        }

        GManager.instance.gameState = "main";

        // A pending myRoom name is loaded directly here, because FixedUpdate ignores names
        // containing "myRoom".
        if (GManager.instance.nextScene.Contains("myRoom")) //クリア後フリールーム
        {
            SceneManager.LoadScene(GManager.instance.nextScene);
        }
        return;
    }

    /// <summary>
    /// State "battle" matches none of the Submit or Cancel branches in Update. nextScene
    /// "BattleSele" is picked up by FixedUpdate, which loads "Loading".
    /// </summary>
    private void talkEnd2() //飛ばしたとき
    {
        GManager.instance.gameState = "battle";
        GManager.instance.nextScene = "BattleSele";
    }




    /// <summary>
    /// Runs one night. Everything before the five-second wait happens in the frame it is started,
    /// including the "stop" state and nextDay 2 that block a second start. The rest then decides
    /// the next event.
    /// </summary>
    IEnumerator nextDay()
    {
        //0時間経過
        haikei.GetComponent<Animator>().Play("day");
        // Portrait, cursor and screen panel are hidden for the report, and "stop" freezes input in
        // Update.
        canvas.SendMessage("StandPic", -1);
        canvas.SendMessage("curHyozi", -1);
        gamenHyozi.SetActive(false);
        GManager.instance.gameState = "stop";

        SoundManager.soundManager.StopBgm();

        //おやすみSE
        int ran1 = Random.Range(1, 4); //1～3
        // The integer Random.Range excludes its upper bound, so the three clips each have an equal
        // chance.
        if (ran1 == 1) audioSource.PlayOneShot(oyasumi1);
        else if (ran1 == 2) audioSource.PlayOneShot(oyasumi2);
        else audioSource.PlayOneShot(oyasumi3);

        // Setting 2 here, before any yield, is what keeps Update from starting a second night.
        GManager.instance.nextDay = 2;



        // Guts gives a one-in-two chance of stress relief, sized by tier. Gts above 50 gives 10,
        // above 35 gives 8, above 20 gives 5, above 10 gives 3, and 10 or less gives none.
        ran1 = Random.Range(1, 3); //1～2
        //根性
        if (GManager.instance.Gts > 50)
        {
            if (ran1 == 1) GManager.instance.stress -= 10;
        }
        else if (GManager.instance.Gts > 35)
        {
            if (ran1 == 1) GManager.instance.stress -= 8;
        }
        else if (GManager.instance.Gts > 20)
        {
            if (ran1 == 1) GManager.instance.stress -= 5;
        }
        else if (GManager.instance.Gts > 10)
        {
            if (ran1 == 1) GManager.instance.stress -= 3;
        }

        //最低値
        if (GManager.instance.stress < 0)
        {
            // The stress floor is applied once a night, after the date relief and guts relief have
            // both been subtracted.
            GManager.instance.stress = 0;
        }

        // Life loss is stress/10 plus a MaxHp tier, from 1 above 150 up to 5 at 80 or less,
        // truncated. For example, stress 45 with MaxHp 110 costs 4 + 3 = 7 days. Stress 0 with
        // MaxHp 200 still costs 1, so life falls every night.
        float tok = GManager.instance.stress / 10;

        //寿命計算（ストレス多いと寿命が縮まる）
        if (GManager.instance.MaxHp > 150)
        {
            GManager.instance.life -= (int)(tok + 1);
        }
        else if (GManager.instance.MaxHp > 120)
        {
            GManager.instance.life -= (int)(tok + 2);
        }
        else if (GManager.instance.MaxHp > 100)
        {
            GManager.instance.life -= (int)(tok + 3);
        }
        else if (GManager.instance.MaxHp > 80)
        {
            GManager.instance.life -= (int)(tok + 4);
        }
        else
        {
            GManager.instance.life -= (int)(tok + 5);
        }

        //今日の育成報告表示
        if (GManager.instance.chaID == 1) //モモ
        {
            // Assigning with "=" starts the report fresh, with a colored header per character.
            // Each Language value 0–3 writes its own text, and any other value skips that piece.
            if (GManager.instance.Language == 0) dayHoukokuCom.text = "<color=#ffc0cb>育成報告：TYPE MOMO</color>\n\n";
            if (GManager.instance.Language == 1) dayHoukokuCom.text = "<color=#ffc0cb>Training report: TYPE MOMO</color>\n\n";
            if (GManager.instance.Language == 2) dayHoukokuCom.text = "<color=#ffc0cb>育成報告：TYPE MOMO</color>\n\n";
            if (GManager.instance.Language == 3) dayHoukokuCom.text = "<color=#ffc0cb>육성 보고서: TYPE MOMO</color>\n\n";
        }
        else if (GManager.instance.chaID == 2) //エミ
        {
            if (GManager.instance.Language == 0) dayHoukokuCom.text = "<color=#87cefa>育成報告：TYPE EMY</color>\n\n";
            if (GManager.instance.Language == 1) dayHoukokuCom.text = "<color=#87cefa>Training report: TYPE EMI</color>\n\n";
            if (GManager.instance.Language == 2) dayHoukokuCom.text = "<color=#87cefa>育成報告：TYPE 艾米</color>\n\n";
            if (GManager.instance.Language == 3) dayHoukokuCom.text = "<color=#87cefa>육성 보고서: TYPE EMY</color>\n\n";
        }
        else //珊瑚
        {
            if (GManager.instance.Language == 0) dayHoukokuCom.text = "<color=#7fffd4>育成報告：TYPE SANGO</color>\n\n";
            if (GManager.instance.Language == 1) dayHoukokuCom.text = "<color=#7fffd4>Training report: TYPE CORAL</color>\n\n";
            if (GManager.instance.Language == 2) dayHoukokuCom.text = "<color=#7fffd4>育成報告：TYPE 珊瑚</color>\n\n";
            if (GManager.instance.Language == 3) dayHoukokuCom.text = "<color=#7fffd4>육성 보고서: TYPE SANGO</color>\n\n";
        }

        //二周目以降繰り返し
        if (GManager.instance.Language == 0) dayHoukokuCom.text += GManager.instance.dateY.ToString() + "年目\u3000";
        // Year, season and week are printed before the calendar advances below, so the report
        // shows the day just ended.
        if (GManager.instance.Language == 1) dayHoukokuCom.text += GManager.instance.dateY.ToString() + " year\u3000";
        if (GManager.instance.Language == 2) dayHoukokuCom.text += GManager.instance.dateY.ToString() + "年目\u3000";
        if (GManager.instance.Language == 3) dayHoukokuCom.text += GManager.instance.dateY.ToString() + "년차  ";
        if (GManager.instance.dateM == 0)
        {
            if (GManager.instance.Language == 0) dayHoukokuCom.text += "春の月\u3000";
            if (GManager.instance.Language == 1) dayHoukokuCom.text += "Spring month\u3000";
            if (GManager.instance.Language == 2) dayHoukokuCom.text += "春之月\u3000";
            if (GManager.instance.Language == 3) dayHoukokuCom.text += "봄의 달  ";
        }
        else if (GManager.instance.dateM == 1)
        {
            if (GManager.instance.Language == 0) dayHoukokuCom.text += "夏の月\u3000";
            if (GManager.instance.Language == 1) dayHoukokuCom.text += "Summer month\u3000";
            if (GManager.instance.Language == 2) dayHoukokuCom.text += "夏之月\u3000";
            if (GManager.instance.Language == 3) dayHoukokuCom.text += "여름의 달  ";
        }
        else if (GManager.instance.dateM == 2)
        {
            if (GManager.instance.Language == 0) dayHoukokuCom.text += "秋の月\u3000";
            if (GManager.instance.Language == 1) dayHoukokuCom.text += "Autumn month\u3000";
            if (GManager.instance.Language == 2) dayHoukokuCom.text += "秋之月\u3000";
            if (GManager.instance.Language == 3) dayHoukokuCom.text += "가을의 달  ";
        }
        else if (GManager.instance.dateM == 3)
        {
            if (GManager.instance.Language == 0) dayHoukokuCom.text += "冬の月\u3000";
            if (GManager.instance.Language == 1) dayHoukokuCom.text += "Winter month\u3000";
            if (GManager.instance.Language == 2) dayHoukokuCom.text += "冬之月\u3000";
            if (GManager.instance.Language == 3) dayHoukokuCom.text += "겨울의 달  ";
        }
        if (GManager.instance.Language == 0) dayHoukokuCom.text += "第" + GManager.instance.dateW.ToString() + "週";
        if (GManager.instance.Language == 1) dayHoukokuCom.text += "The" + GManager.instance.dateW.ToString() + "week";
        if (GManager.instance.Language == 2) dayHoukokuCom.text += "第" + GManager.instance.dateW.ToString() + "週";
        if (GManager.instance.Language == 3) dayHoukokuCom.text += "제" + GManager.instance.dateW.ToString() + "주";
        // life is clamped to 0 before it is printed. That zero is what the event chain below tests
        // for the bad end.
        if (GManager.instance.life < 0) GManager.instance.life = 0;
        if (GManager.instance.Language == 0) dayHoukokuCom.text += "\n<color=#ff6347>寿命\u3000あと" + GManager.instance.life.ToString() + "日</color>\n\n";
        if (GManager.instance.Language == 1) dayHoukokuCom.text += "\n<color=#ff6347>Life remaining: " + GManager.instance.life.ToString() + " days</color>\n\n";
        if (GManager.instance.Language == 2) dayHoukokuCom.text += "\n<color=#ff6347>壽命\u3000剩餘" + GManager.instance.life.ToString() + "日</color>\n\n";
        if (GManager.instance.Language == 3) dayHoukokuCom.text += "\n<color=#ff6347>수명  남은 " + GManager.instance.life.ToString() + "일</color>\n\n";
        // The character name begins the sentence that the mood line below completes.
        if (GManager.instance.chaID == 1) //モモ
        {
            if (GManager.instance.Language == 0) dayHoukokuCom.text += "ももは";
            if (GManager.instance.Language == 1) dayHoukokuCom.text += "Momo ";
            if (GManager.instance.Language == 2) dayHoukokuCom.text += "桃子";
            if (GManager.instance.Language == 3) dayHoukokuCom.text += "모모는\u3000";
        }
        else if (GManager.instance.chaID == 2) //エミ
        {
            if (GManager.instance.Language == 0) dayHoukokuCom.text += "エミは";
            if (GManager.instance.Language == 1) dayHoukokuCom.text += "Emi ";
            if (GManager.instance.Language == 2) dayHoukokuCom.text += "艾米";
            if (GManager.instance.Language == 3) dayHoukokuCom.text += "에이미는\u3000";
        }
        else //珊瑚
        {
            if (GManager.instance.Language == 0) dayHoukokuCom.text += "珊瑚は";
            if (GManager.instance.Language == 1) dayHoukokuCom.text += "CORAL ";
            if (GManager.instance.Language == 2) dayHoukokuCom.text += "珊瑚";
            if (GManager.instance.Language == 3) dayHoukokuCom.text += "산호는\u3000";
        }

        // A fresh coin flip picks the mood line. Heads reports stress, then love, then hate,
        // taking the first band that applies, so stress over 50 hides any love line. Tails reports
        // the first stat over its threshold in the order MaxHp, Gts, Pow, Lck.
        ran1 = Random.Range(1, 3); //1～2
        if (ran1 == 1)
        {
            if (GManager.instance.stress > 75)
            {
                if (GManager.instance.Language == 0) dayHoukokuCom.text += "イライラが爆発しそうだ。";
                if (GManager.instance.Language == 1) dayHoukokuCom.text += "about to explode with irritation.";
                if (GManager.instance.Language == 2) dayHoukokuCom.text += "感到極度煩躁。";
                if (GManager.instance.Language == 3) dayHoukokuCom.text += "짜증이 폭발할 것 같다.";
            }
            else if (GManager.instance.stress > 50)
            {
                if (GManager.instance.Language == 0) dayHoukokuCom.text += "イライラしているようだ。";
                if (GManager.instance.Language == 1) dayHoukokuCom.text += "seems irritated.";
                if (GManager.instance.Language == 2) dayHoukokuCom.text += "感到有些煩躁。";
                if (GManager.instance.Language == 3) dayHoukokuCom.text += "짜증이 나는 것 같다.";
            }
            else if (GManager.instance.love > 75)
            {
                if (GManager.instance.Language == 0) dayHoukokuCom.text += "君を愛しているようだ。";
                if (GManager.instance.Language == 1) dayHoukokuCom.text += "seems to love you.";
                if (GManager.instance.Language == 2) dayHoukokuCom.text += "似乎很愛你。";
                if (GManager.instance.Language == 3) dayHoukokuCom.text += "너를 사랑하는 것 같다.";
            }
            else if (GManager.instance.love > 50)
            {
                if (GManager.instance.Language == 0) dayHoukokuCom.text += "君を信頼しているようだ。";
                if (GManager.instance.Language == 1) dayHoukokuCom.text += "seems to trust you.";
                if (GManager.instance.Language == 2) dayHoukokuCom.text += "似乎很信任你。";
                if (GManager.instance.Language == 3) dayHoukokuCom.text += "너를 신뢰하는 것 같다.";
            }
            else if (GManager.instance.hate > 75)
            {
                if (GManager.instance.Language == 0) dayHoukokuCom.text += "君を完全に憎んでいる。";
                if (GManager.instance.Language == 1) dayHoukokuCom.text += "seems to completely hate you.";
                if (GManager.instance.Language == 2) dayHoukokuCom.text += "非常憎恨著你。";
                if (GManager.instance.Language == 3) dayHoukokuCom.text += "너를 완전히 증오하는 것 같다.";
            }
            else if (GManager.instance.hate > 50)
            {
                if (GManager.instance.Language == 0) dayHoukokuCom.text += "君を憎んでいるようだ。";
                if (GManager.instance.Language == 1) dayHoukokuCom.text += "seems to hate you.";
                if (GManager.instance.Language == 2) dayHoukokuCom.text += "似乎憎恨著你。";
                if (GManager.instance.Language == 3) dayHoukokuCom.text += "너를 증오하는 것 같다.";
            }
            else
            {
                if (GManager.instance.Language == 0) dayHoukokuCom.text += "まだまだ未知数だ。";
                if (GManager.instance.Language == 1) dayHoukokuCom.text += "still unknown.";
                if (GManager.instance.Language == 2) dayHoukokuCom.text += "還是未知數。";
                if (GManager.instance.Language == 3) dayHoukokuCom.text += "아직은 미지수다.";
            }
        }
        else
        {
            if (GManager.instance.MaxHp > 100)
            {
                if (GManager.instance.Language == 0) dayHoukokuCom.text += "健康に育っている。";
                if (GManager.instance.Language == 1) dayHoukokuCom.text += "is growing up healthy.";
                if (GManager.instance.Language == 2) dayHoukokuCom.text += "健康地成長中。";
                if (GManager.instance.Language == 3) dayHoukokuCom.text += "건강하게 자라고 있다.";
            }
            else if (GManager.instance.Gts > 30)
            {
                if (GManager.instance.Language == 0) dayHoukokuCom.text += "ガッツがあるようだ。";
                if (GManager.instance.Language == 1) dayHoukokuCom.text += "seems to have guts.";
                if (GManager.instance.Language == 2) dayHoukokuCom.text += "似乎有幹勁。";
                if (GManager.instance.Language == 3) dayHoukokuCom.text += "열정이 있는 것 같다.";
            }
            else if (GManager.instance.Pow > 50)
            {
                if (GManager.instance.Language == 0) dayHoukokuCom.text += "賢く育っているようだ。";
                if (GManager.instance.Language == 1) dayHoukokuCom.text += "seems to be growing smart.";
                if (GManager.instance.Language == 2) dayHoukokuCom.text += "似乎變聰明了。";
                if (GManager.instance.Language == 3) dayHoukokuCom.text += "똑똑하게 자라고 있는 것 같다.";
            }
            else if (GManager.instance.Lck > 30)
            {
                if (GManager.instance.Language == 0) dayHoukokuCom.text += "運を味方につけたようだ。";
                if (GManager.instance.Language == 1) dayHoukokuCom.text += "seems to have luck on their side.";
                if (GManager.instance.Language == 2) dayHoukokuCom.text += "似乎運氣變好了。";
                if (GManager.instance.Language == 3) dayHoukokuCom.text += "운이 따라주는 것 같다.";
            }
            else
            {
                if (GManager.instance.Language == 0) dayHoukokuCom.text += "順調に育っている。";
                if (GManager.instance.Language == 1) dayHoukokuCom.text += "is growing up smoothly.";
                if (GManager.instance.Language == 2) dayHoukokuCom.text += "成長地很順利。";
                if (GManager.instance.Language == 3) dayHoukokuCom.text += "순조롭게 자라고 있다.";
            }
        }

        // Each unlock line below is added at most once, on the first night the stat is reached.
        dayHoukokuCom.text += "\n";
        // les1–les4 flip to 1 at MaxHp 70, Gts 20, Pow 40 and Lck 20. The gates in Update test the
        // current stats rather than these flags, so a stat that later drops below its threshold
        // locks the lesson again.
        if (GManager.instance.les1 == 0 && GManager.instance.MaxHp >= 70)
        {
            if (GManager.instance.Language == 0) dayHoukokuCom.text += "超・走り込みが出来るようになった！\n";
            if (GManager.instance.Language == 1) dayHoukokuCom.text += "Super running training is now available!\n";
            if (GManager.instance.Language == 2) dayHoukokuCom.text += "已能進行超級跑步訓練！\n";
            if (GManager.instance.Language == 3) dayHoukokuCom.text += "슈퍼 달리기 훈련을 할 수 있게 되었다!\n";
            GManager.instance.les1 = 1;
        }
        if (GManager.instance.les2 == 0 && GManager.instance.Gts >= 20)
        {
            if (GManager.instance.Language == 0) dayHoukokuCom.text += "上級水泳教室が出来るようになった！\n";
            if (GManager.instance.Language == 1) dayHoukokuCom.text += "Super swimming classes is now available!\n";
            if (GManager.instance.Language == 2) dayHoukokuCom.text += "已能進行高級游泳課程！\n";
            if (GManager.instance.Language == 3) dayHoukokuCom.text += "고급 수영 교실을 할 수 있게 되었다!\n";
            GManager.instance.les2 = 1;
        }
        if (GManager.instance.les3 == 0 && GManager.instance.Pow >= 40)
        {
            if (GManager.instance.Language == 0) dayHoukokuCom.text += "上級学習塾が出来るようになった！\n";
            if (GManager.instance.Language == 1) dayHoukokuCom.text += "Super study classes is now available!\n";
            if (GManager.instance.Language == 2) dayHoukokuCom.text += "已能進行高級補習班！\n";
            if (GManager.instance.Language == 3) dayHoukokuCom.text += "고급 학원 수업을 할 수 있게 되었다!\n";
            GManager.instance.les3 = 1;
        }
        if (GManager.instance.les4 == 0 && GManager.instance.Lck >= 20)
        {
            if (GManager.instance.Language == 0) dayHoukokuCom.text += "上級ヨガ教室が出来るようになった！\n";
            if (GManager.instance.Language == 1) dayHoukokuCom.text += "Super yoga classes is now available!\n";
            if (GManager.instance.Language == 2) dayHoukokuCom.text += "已能進行高級瑜伽課程！\n";
            if (GManager.instance.Language == 3) dayHoukokuCom.text += "고급 요가 교실을 할 수 있게 되었다!\n";
            GManager.instance.les4 = 1;
        }

        //一周計算
        GManager.instance.dateW++;
        // Four weeks make a month and four months a year. Week 4 of month 3 rolls over to week 1
        // of month 0, and dateY goes up by one.
        if (GManager.instance.dateW == 5)
        {
            GManager.instance.dateW = 1;
            GManager.instance.dateM++;
        }
        if (GManager.instance.dateM == 4)
        {
            GManager.instance.dateM = 0;
            GManager.instance.dateY++;
        }

        //眠るBGM
        SoundManager.soundManager.PlayBgm(BGMType.sleep);

        //5秒表示
        yield return new WaitForSeconds(5f);

        // After five seconds the report is cleared. Stress of 75 or more keeps the music off
        // instead of starting the morning season BGM.
        dayHoukokuCom.text = "";

        if (GManager.instance.stress < 75)
        {
            //朝になったので、背景、環境音変更
            if (GManager.instance.dateM == 0)
            {
                SoundManager.soundManager.PlayBgm(BGMType.haru);
            }
            else if (GManager.instance.dateM == 1)
            {
                SoundManager.soundManager.PlayBgm(BGMType.natu);
            }
            else if (GManager.instance.dateM == 2)
            {
                SoundManager.soundManager.PlayBgm(BGMType.aki);
            }
            else if (GManager.instance.dateM == 3)
            {
                SoundManager.soundManager.PlayBgm(BGMType.huyu);
            }
        }
        else
        {
            SoundManager.soundManager.StopBgm();
        }

        // The night background is replaced by "emptyBg" before any event plays.
        haikei.GetComponent<Animator>().Play("emptyBg");

        //イベント
        if (GManager.instance.stress > 99) //（嫉妬）
        {
            // Only the first matching branch of this chain runs each night. The order is
            // scene-changing events, the bad end, story steps, follow-ups for nyami, ruru and
            // arute, love events, and finally the plain status talk. Stress above 99, hate above
            // 99 or arute at 99 load the language's Event scene directly.
            SoundManager.soundManager.StopBgm();
            GManager.instance.nextScene = "Event" + GManager.instance.Lan;
            SceneManager.LoadScene(GManager.instance.nextScene);
        }
        else if (GManager.instance.hate > 99) //嫌われている
        {
            SoundManager.soundManager.StopBgm();
            GManager.instance.nextScene = "Event" + GManager.instance.Lan;
            SceneManager.LoadScene(GManager.instance.nextScene);
        }
        else if (GManager.instance.arute == 99) //浮気中
        {
            SoundManager.soundManager.StopBgm();
            GManager.instance.nextScene = "Event" + GManager.instance.Lan;
            SceneManager.LoadScene(GManager.instance.nextScene);
        }
        else if (GManager.instance.life == 0) //寿命尽きる
        {
            // life 0 sets end to 1 and starts "badend". gamenHyozi stays hidden because the
            // restore at the bottom needs life above 0.
            GManager.instance.end = 1;
            flowchart.SendFungusMessage("badend");
        }
        else if (GManager.instance.story == 1 && GManager.instance.rank == 1) //エミュレーター説明済み＆ランク1なら
        {
            // Branches that start a story talk set nextDay to 0, so talkEnd restores the cursor
            // and portrait after it. The plain branch at the end shows them itself and leaves
            // nextDay at 2.
            GManager.instance.nextDay = 0;
            GManager.instance.story = 2; //メニューアイテム開放
            flowchart.SendFungusMessage("story4");
        }
        else if (GManager.instance.nyami == 5) //３人目対面後、朝（エミ専用）
        {
            GManager.instance.nextDay = 0; //会話の会話のために
            // nyami 5 and 6 both settle at 10, the value the lesson and date events test. Value 5
            // adds 10 love and value 6 adds 30 stress; ruru 5 and 6 below work the same way.
            GManager.instance.nyami = 10;
            GManager.instance.love += 10;
            flowchart.SendFungusMessage("story5-1");
        }
        else if (GManager.instance.nyami == 6) //一旦お別れ後（眉毛の濃い人カット）
        {
            GManager.instance.nextDay = 0; //会話の会話のために
            GManager.instance.nyami = 10;
            GManager.instance.stress += 30;
            flowchart.SendFungusMessage("story5-2");
        }
        else if (GManager.instance.rank == 3 && GManager.instance.story == 3) //ランク3なら
        {
            GManager.instance.nextDay = 0;
            // story steps advance only in this order. story 1 becomes 2 at rank 1, story 3 becomes
            // 4 at rank 3, and story 4 becomes 5 at rank 5.
            GManager.instance.story = 4; //シークレット開放
            flowchart.SendFungusMessage("story6");
        }
        else if (GManager.instance.ruru == 5) //５人目対面後、朝（エミ専用）
        {
            GManager.instance.nextDay = 0; //会話の会話のために
            GManager.instance.ruru = 10;
            GManager.instance.love += 10;
            flowchart.SendFungusMessage("story7-1");
        }
        else if (GManager.instance.ruru == 6) //一旦お別れ後（ましろ・パック）
        {
            GManager.instance.nextDay = 0; //会話の会話のために
            GManager.instance.ruru = 10;
            GManager.instance.stress += 30;
            flowchart.SendFungusMessage("story7-2");
        }
        else if (GManager.instance.rank == 5 && GManager.instance.story == 4) //ランク5なら
        {
            GManager.instance.nextDay = 0;
            GManager.instance.story = 5; //各個別開放
            flowchart.SendFungusMessage("story8");
        }
        else if (GManager.instance.arute == 5) //増殖後（３つ目眉毛の濃い人）
        {
            GManager.instance.nextDay = 0; //会話の会話のために
            // arute 5 moves to 10, the value the date endings require.
            GManager.instance.arute = 10;
            GManager.instance.love += 10;
            flowchart.SendFungusMessage("story9");
        }
        else if (GManager.instance.chaID == 1 && GManager.instance.love >= 15 && GManager.instance.momo[0, 0] == 0) //モモ　想い出１生成
        {
            // Love events step through thresholds 15, 30, 45, 60 and 77, each recorded in column 0
            // of rows 0–4 of the character's table. Only one plays per night, so a love value
            // jumping from 10 to 50 plays love1, love2 and love3 on three nights in turn.
            GManager.instance.nextDay = 0; //会話の会話のために
            GManager.instance.momo[0, 0] = 1;
            // Column 1 of rows 0 and 2 records that the first version was seen. When it is already
            // 1, the "-2" variant plays instead.
            if (GManager.instance.momo[0, 1] == 0)
            {
                GManager.instance.momo[0, 1] = 1;
                flowchart.SendFungusMessage("love1");
            }
            else flowchart.SendFungusMessage("love1-2");
        }
        else if (GManager.instance.chaID == 1 && GManager.instance.love >= 30 && GManager.instance.momo[1, 0] == 0) //モモ　デートイベ１
        {
            GManager.instance.nextDay = 0; //会話の会話のために
            GManager.instance.momo[1, 0] = 1;
            flowchart.SendFungusMessage("love2");
        }
        else if (GManager.instance.chaID == 1 && GManager.instance.love >= 45 && GManager.instance.momo[2, 0] == 0) //モモ　想い出２生成
        {
            GManager.instance.nextDay = 0; //会話の会話のために
            GManager.instance.momo[2, 0] = 1;
            if (GManager.instance.momo[2, 1] == 0)
            {
                GManager.instance.momo[2, 1] = 1;
                flowchart.SendFungusMessage("love3");
            }
            else
            {
                flowchart.SendFungusMessage("love3-2");
            }
        }
        else if (GManager.instance.chaID == 1 && GManager.instance.love >= 60 && GManager.instance.momo[3, 0] == 0) //モモ　デートイベ２
        {
            GManager.instance.nextDay = 0; //会話の会話のために
            GManager.instance.momo[3, 0] = 1;
            flowchart.SendFungusMessage("love7");
        }
        else if (GManager.instance.chaID == 1 && GManager.instance.love >= 77 && GManager.instance.momo[4, 0] == 0) //モモ　最終イベ
        {
            GManager.instance.nextDay = 0; //会話の会話のために
            GManager.instance.momo[4, 0] = 1;
            flowchart.SendFungusMessage("love4");
        }
        else if (GManager.instance.chaID == 2 && GManager.instance.love >= 15 && GManager.instance.emy[0, 0] == 0) //エミ　想い出１生成
        {
            GManager.instance.nextDay = 0; //会話の会話のために
            GManager.instance.emy[0, 0] = 1;
            if (GManager.instance.emy[0, 1] == 0)
            {
                GManager.instance.emy[0, 1] = 1;
                flowchart.SendFungusMessage("love1");
            }
            else flowchart.SendFungusMessage("love1-2");
        }
        else if (GManager.instance.chaID == 2 && GManager.instance.love >= 30 && GManager.instance.emy[1, 0] == 0) //エミ　デートイベ１
        {
            GManager.instance.nextDay = 0; //会話の会話のために
            GManager.instance.emy[1, 0] = 1;
            flowchart.SendFungusMessage("love2");
        }
        else if (GManager.instance.chaID == 2 && GManager.instance.love >= 45 && GManager.instance.emy[2, 0] == 0) //エミ　想い出２生成
        {
            GManager.instance.nextDay = 0; //会話の会話のために
            GManager.instance.emy[2, 0] = 1;
            if (GManager.instance.emy[2, 1] == 0)
            {
                GManager.instance.emy[2, 1] = 1;
                flowchart.SendFungusMessage("love3");
            }
            else
            {
                flowchart.SendFungusMessage("love3-2");
            }
        }
        else if (GManager.instance.chaID == 2 && GManager.instance.love >= 60 && GManager.instance.emy[3, 0] == 0) //エミ　デートイベ２
        {
            GManager.instance.nextDay = 0; //会話の会話のために
            GManager.instance.emy[3, 0] = 1;
            flowchart.SendFungusMessage("love7");
        }
        else if (GManager.instance.chaID == 2 && GManager.instance.love >= 77 && GManager.instance.emy[4, 0] == 0) //エミ　最終イベ
        {
            GManager.instance.nextDay = 0; //会話の会話のために
            GManager.instance.emy[4, 0] = 1;
            flowchart.SendFungusMessage("love4");
        }
        else if (GManager.instance.chaID == 3 && GManager.instance.love >= 15 && GManager.instance.san[0, 0] == 0) //珊瑚　想い出１生成
        {
            // Here chaID 3 is tested explicitly, while the lesson and date tables use the final
            // else for every chaID other than 1 and 2.
            GManager.instance.nextDay = 0; //会話の会話のために
            GManager.instance.san[0, 0] = 1;
            if (GManager.instance.san[0, 1] == 0)
            {
                GManager.instance.san[0, 1] = 1;
                flowchart.SendFungusMessage("love1");
            }
            else flowchart.SendFungusMessage("love1-2");
        }
        else if (GManager.instance.chaID == 3 && GManager.instance.love >= 30 && GManager.instance.san[1, 0] == 0) //珊瑚　デートイベ１
        {
            GManager.instance.nextDay = 0; //会話の会話のために
            GManager.instance.san[1, 0] = 1;
            flowchart.SendFungusMessage("love2");
        }
        else if (GManager.instance.chaID == 3 && GManager.instance.love >= 45 && GManager.instance.san[2, 0] == 0) //珊瑚　想い出２生成
        {
            GManager.instance.nextDay = 0; //会話の会話のために
            GManager.instance.san[2, 0] = 1;
            if (GManager.instance.san[2, 1] == 0)
            {
                GManager.instance.san[2, 1] = 1;
                flowchart.SendFungusMessage("love3");
            }
            else
            {
                flowchart.SendFungusMessage("love3-2");
            }
        }
        else if (GManager.instance.chaID == 3 && GManager.instance.love >= 60 && GManager.instance.san[3, 0] == 0) //珊瑚　デートイベ２
        {
            GManager.instance.nextDay = 0; //会話の会話のために
            GManager.instance.san[3, 0] = 1;
            flowchart.SendFungusMessage("love7");
        }
        else if (GManager.instance.chaID == 3 && GManager.instance.love >= 77 && GManager.instance.san[4, 0] == 0) //珊瑚　最終イベ
        {
            GManager.instance.nextDay = 0; //会話の会話のために
            GManager.instance.san[4, 0] = 1;
            flowchart.SendFungusMessage("love4");
        }
        else //表示
        {
            // The plain status talk. The first night with life under 100 plays "tyosi5" once,
            // recorded in mixShokai. After that come the stress bands, then low money under 1000,
            // and finally a coin flip between the season's talk and "tyosi1".
            if (GManager.instance.mixShokai == 0 && GManager.instance.life < 100) //複数寿命１００未満
            {
                GManager.instance.mixShokai = 1;
                flowchart.SendFungusMessage("tyosi5");
            }
            else if (GManager.instance.stress > 75) //複数ストレス７５％以上
            {
                flowchart.SendFungusMessage("tyosi3");
            }
            else if (GManager.instance.stress > 50)  //複数ストレス５０％以上
            {
                flowchart.SendFungusMessage("tyosi2");
            }
            else if (GManager.instance.money < 1000) //複数お金千円以下
            {
                flowchart.SendFungusMessage("tyosi6");
            }
            else //通常会話
            {
                ran1 = Random.Range(1, 3); //1～2
                if (ran1 == 1)
                {
                    if (GManager.instance.dateM == 0) flowchart.SendFungusMessage("tyosi7");
                    else if (GManager.instance.dateM == 1) flowchart.SendFungusMessage("tyosi8");
                    else if (GManager.instance.dateM == 2) flowchart.SendFungusMessage("tyosi9");
                    else if (GManager.instance.dateM == 3) flowchart.SendFungusMessage("tyosi10");
                }
                else
                {
                    flowchart.SendFungusMessage("tyosi1");
                }
            }
            // The plain talk shows the cursor and portrait here, since nextDay is left at 2 and
            // talkEnd would not restore them.
            canvas.SendMessage("curHyozi", 1);
            canvas.SendMessage("StandPic", 1);
        }

        // The selection resets to index 0 after every night, so the menu reopens on its first
        // entry.
        GManager.instance.selectKekka = 0;

        // The screen and data panels return only while life remains, so the bad end keeps them
        // hidden.
        if (GManager.instance.life > 0)
        {
            gamenHyozi.SetActive(true);
            canvas.SendMessage("dataHyozi");
            canvas.SendMessage("backHyozi", 1);
        }
        yield return new WaitForSeconds(0.1f);
    }

    //タイトルへ戻る
    private void titleEnd()
    {
        // Stops the music and sets gameState to the empty string, which matches no branch in
        // Update. hosyu 1 sends one visit to the Event scene and is set to 99, so that detour
        // happens once; otherwise the title loads.
        SoundManager.soundManager.StopBgm();
        GManager.instance.gameState = "";

        //珊瑚のバグ対応
        if (GManager.instance.hosyu == 1)
        {
            GManager.instance.hosyu = 99;
            GManager.instance.nextScene = "Event" + GManager.instance.Lan;
            SceneManager.LoadScene(GManager.instance.nextScene);
        }
        else
        {
            SceneManager.LoadScene("Title");
        }
    }


    void FixedUpdate()
    {
        // Any non-empty nextScene without "myRoom" loads the "Loading" scene on each physics step
        // until the scene changes. The target name is left in nextScene, and myRoom names are
        // loaded by talkEnd instead.
        if (GManager.instance.nextScene != "")
        {
            if (GManager.instance.nextScene.Contains("myRoom")) //クリア後フリールーム
            {
            }
            else
            {
                SceneManager.LoadScene("Loading");
            }
        }
    }
}
