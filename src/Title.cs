/*
 * Runs the title screen: a vertical menu of five entries, a logo chosen by language, and the
 * hand-off into a new game. Start resets the shared GManager cursor state and starts the title
 * music. Update reads Submit and the arrow keys only while gameState is empty. keypush either
 * moves the cursor or starts the opening story through a Fungus message, setting gameState to talk
 * so that input stops. The parameterless methods set the language, reset run data or reload the
 * title. FixedUpdate watches gameState and nextScene to leave for the Loading or ChaSele scene.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Fungus;

public class Title : MonoBehaviour
{
    private AudioSource audioSource;
    public AudioClip Enter, Booo, CurMove;

    private GameObject Particle1, Particle2, haikei;
    private GameObject titleCha;
    private GameObject titleLogo;
    private Image titleLogoCom;
    private GameObject saveData;

    public Flowchart flowchart;

    [System.Obsolete]
    void Start()
    {
        audioSource = gameObject.GetComponent<AudioSource>();

        // GameObject.Find returns null when no object has the given name. If titleLogo is renamed
        // in the scene, the GetComponent call below throws.
        Particle1 = GameObject.Find("Particle5");
        Particle2 = GameObject.Find("Particle5-2");
        titleCha = GameObject.Find("titleCha");
        haikei = GameObject.Find("haikei");
        saveData = GameObject.Find("saveData");
        titleLogo = GameObject.Find("titleLogo");
        titleLogoCom = titleLogo.GetComponent<Image>();

        // vSyncCount must be 0 for targetFrameRate to take effect, because Unity ignores the frame
        // rate target while vsync is on.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;

        //BGM
        SoundManager.soundManager.PlayBgm(BGMType.Title);

        // Menu index 0 (start), with a cursor y of 0.1, is the starting state, and the wrap logic
        // in keypush also returns to it.
        GManager.instance.selectKekka = 0;
        GManager.instance.CurX = 0.1f;

        // An empty gameState is what lets Update accept input and lets FixedUpdate carry out a
        // pending scene change.
        GManager.instance.gameState = "";

        if (GManager.instance.gameKidou == 0)
        {
            GManager.instance.gameKidou = 1;
        }

        if (GManager.instance.end == 4)
        {
            titleCha.gameObject.SetActive(false);
        }

        // Language values 0 to 3 each pick one of four logo textures from Resources. Any other
        // value leaves the sprite already set in the scene.
        if (GManager.instance.Language == 0)
        {
            Texture2D texture = Resources.Load("titleLogo") as Texture2D;
            titleLogoCom.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
        }
        else if (GManager.instance.Language == 1)
        {
            Texture2D texture = Resources.Load("titleLogoL2") as Texture2D;
            titleLogoCom.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
        }
        else if (GManager.instance.Language == 2)
        {
            Texture2D texture = Resources.Load("titleLogoL3") as Texture2D;
            titleLogoCom.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
        }
        else if (GManager.instance.Language == 3)
        {
            Texture2D texture = Resources.Load("titleLogoL4") as Texture2D;
            titleLogoCom.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
        }
    }

    void Update()
    {
        // Any state other than empty blocks all menu input, including talk during a Fungus
        // conversation and Load.
        if (GManager.instance.gameState != "")
        {
            return;
        }

        if (Input.GetButtonDown("Submit"))
        {
            // Entries 1 and 2 only play the refusal sound. Entry 3 opens the credit conversation,
            // and entry 4 quits, which does nothing when run in the editor.
            if (GManager.instance.selectKekka == 0)
            {
                keypush(0);
            }
            else if (GManager.instance.selectKekka == 1)
            {
                audioSource.PlayOneShot(Booo);
            }
            else if (GManager.instance.selectKekka == 2)
            {
                audioSource.PlayOneShot(Booo);
            }
            else if (GManager.instance.selectKekka == 3)
            {
                audioSource.PlayOneShot(Enter);
                GManager.instance.gameState = "talk";
                flowchart.SendFungusMessage("credit");
            }
            else if (GManager.instance.selectKekka == 4)
            {
                audioSource.PlayOneShot(Enter);
                Application.Quit();
            }
            else
            {
                audioSource.PlayOneShot(Booo);
            }
        }

        //十字キー上下
        if (Input.anyKey)
        {
            if (Input.GetKeyDown(KeyCode.DownArrow)) keypush(1);
            if (Input.GetKeyDown(KeyCode.UpArrow)) keypush(2);
        }
    }
    /// <summary>
    /// key 0 starts the game, 1 moves the cursor down and 2 moves it up. Only 1 and 2 reach the
    /// wrap and tween step at the end.
    /// </summary>
    void keypush(int key)
    {
        //スタートボタン
        if (key == 0)
        {
            // Setting talk first stops Update from taking another Submit while the start
            // conversation runs.
            GManager.instance.gameState = "talk";
            audioSource.PlayOneShot(Enter);

            if(GManager.instance.dateY == 0)
            {
                Particle1.gameObject.SetActive(false);
                Particle2.gameObject.SetActive(false);
                haikei.GetComponent<Animator>().Play("backBlack2");
                flowchart.SendFungusMessage("start");
            }
            else
            {
                Particle1.gameObject.SetActive(false);
                Particle2.gameObject.SetActive(false);
                haikei.GetComponent<Animator>().Play("backBlack2");
                flowchart.SendFungusMessage("start");
            }
        }
        //カーソル下移動
        else if (key == 1)
        {
            audioSource.PlayOneShot(CurMove);
            GManager.instance.selectKekka += 1;
            // Each step down lowers the cursor y by 1.11. Starting from 0.1, the entries sit at
            // 0.1, -1.01, -2.12, -3.23 and -4.34.
            GManager.instance.CurX -= 1.11f;
        }
        //カーソル上移動
        else if (key == 2)
        {
            audioSource.PlayOneShot(CurMove);
            GManager.instance.selectKekka -= 1;
            GManager.instance.CurX += 1.11f;
        }

        if (key > 0)
        {
            //カーソル位置調整
            if (GManager.instance.selectKekka == -1)
            {
                // Wrapping up from the top entry jumps to entry 4, with y set directly to -4.3.
                GManager.instance.selectKekka = 4;
                GManager.instance.CurX = -4.3f;
            }
            else if (GManager.instance.selectKekka == 5)
            {
                GManager.instance.selectKekka = 0;
                // Wrapping to the top uses the 0.1 set in Start.
                GManager.instance.CurX = 0.1f;
            }

            //カーソル移動
            transform.DOLocalMove(new Vector3(-7.3f, GManager.instance.CurX, 0.0f), 0.2f);
        }
    }

    /// <summary>
    /// Each choice method stores two things and then starts the prologue block for its language.
    /// Language is the index used to pick texts and logos. Lan is the suffix appended to Fungus
    /// message names, such as story1 in select.
    /// </summary>
    void choice1()
    {
        GManager.instance.Language = 0;
        GManager.instance.Lan = "";
        flowchart.SendFungusMessage("prologue");
    }

    void choice2()
    {
        GManager.instance.Language = 1;
        GManager.instance.Lan = "L2";
        flowchart.SendFungusMessage("prologueL2");
    }

    void choice3()
    {
        GManager.instance.Language = 2;
        GManager.instance.Lan = "L3";
        flowchart.SendFungusMessage("prologueL3");
    }

    void choice4()
    {
        GManager.instance.Language = 3;
        GManager.instance.Lan = "L4";
        flowchart.SendFungusMessage("prologueL4");
    }

    /// <summary>
    /// Performs the same visual start steps as keypush(0), without changing gameState or playing a
    /// sound.
    /// </summary>
    void newGame()
    {
        Particle1.gameObject.SetActive(false);
        Particle2.gameObject.SetActive(false);
        haikei.GetComponent<Animator>().Play("backBlack2");
        flowchart.SendFungusMessage("start");
    }

    void Back()
    {
        GManager.instance.gameState = "";
        SceneManager.LoadScene("Title");
    }

    /// <summary>
    /// Resets run progress for a new game. dateY becomes 1, and the stats, lesson, battle and date
    /// counters go to 0. money becomes 1000 and the introduction flags go to 0. bat1 at 0 makes the
    /// first opponent screen play its story1 conversation. nextScene ChaSele with an empty
    /// gameState is what makes FixedUpdate change scene on its next step.
    /// </summary>
    void talkEnd()
    {
        GManager.instance.dateY = 1;
        GManager.instance.love = 0;
        GManager.instance.hate = 0;
        GManager.instance.rank = 0;
        GManager.instance.story = 0;
        GManager.instance.nyami = 0;
        GManager.instance.ruru = 0;
        GManager.instance.arute = 0;
        GManager.instance.les1 = 0;
        GManager.instance.les2 = 0;
        GManager.instance.les3 = 0;
        GManager.instance.les4 = 0;
        GManager.instance.bat1 = 0;
        GManager.instance.selectKekka = 0;
        GManager.instance.gameState = "";
        GManager.instance.nextScene = "ChaSele";

        // Only column 1 of each nine-row table is cleared here. Column 0 is cleared by
        // select.talkEnd when a partner is picked.
        for (int i = 0; i < 9; i++) GManager.instance.momo[i, 1] = 0;
        for (int i = 0; i < 9; i++) GManager.instance.emy[i, 1] = 0;
        for (int i = 0; i < 9; i++) GManager.instance.san[i, 1] = 0;

        //デートログのリセット、所持金の初期化、システムに関する情報のリセット
        GManager.instance.dateM = 0;
        GManager.instance.dateW = 0;
        GManager.instance.money = 1000;
        GManager.instance.mixShokai = 0;
        GManager.instance.dateShokai = 0;
        GManager.instance.lesShokai = 0;
        GManager.instance.batShokai = 0;
        GManager.instance.end1 = 0;
        GManager.instance.end2 = 0;
        GManager.instance.end3 = 0;
        GManager.instance.nextDay = 0;

    }
    /// <summary>
    /// Runs on the physics tick. The Load check comes first and returns, so a pending nextScene is
    /// not acted on while gameState is Load.
    /// </summary>
    void FixedUpdate()
    {
        //ゲームIn注意
        if(GManager.instance.gameState == "Load")
        {
            SceneManager.LoadScene("Loading");
            return;
        }

        // シーン遷移
        if (GManager.instance.nextScene != "" && GManager.instance.gameState == "")
        {
            // life is set to 300 before partner select, so the first character pick takes the
            // base-stats branch in select.talkEnd, not the carry-over one.
            GManager.instance.life = 300;
            SceneManager.LoadScene("ChaSele");
        }
    }
    /// <summary>
    /// Stops the shared music player through the singleton.
    /// </summary>
    void StopBgm()
    {
        SoundManager.soundManager.StopBgm();
    }
}
