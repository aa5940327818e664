/*
 * Drives one screen that serves two purposes: picking a battle opponent or picking a partner body.
 * The mode is chosen from the nextScene value that the previous scene left in GManager. Start
 * builds the mode's hint text, description bubbles, rank label and reward labels. Update turns
 * Submit, Cancel and left or right presses into keypush calls, and keypush moves a three-slot
 * cursor or commits a choice. A partner pick starts a Fungus conversation, and talkEnd rebuilds
 * the character's stats and sets nextScene. FixedUpdate loads the Loading scene as soon as
 * nextScene is not empty, and that is the only scene load in this class.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using Fungus;

public class select : MonoBehaviour
{
    private AudioSource audioSource;
    public AudioClip Enter, Booo, CurMove, voice1, voice2, voice3;

    private GameObject rank;
    private Text rankCom;
    private GameObject hint;
    private Text hintCom;
    private GameObject select1, select2, select3;
    private GameObject reward1, reward2, reward3;
    private Text reward1Com, reward2Com, reward3Com;
    private GameObject hukidaisi, hukidaisi1, hukidaisi2;
    private GameObject huki;
    private Text hukiCom;
    private GameObject huki1;
    private Text huki1Com;
    private GameObject huki2;
    private Text huki2Com;
    /// <summary>
    /// 1 means opponent select and 2 means partner select. It stays 0 if Start saw neither scene
    /// name, and then the hint, bubble, rank and reward setup is skipped.
    /// </summary>
    private int scene;
    /// <summary>
    /// Rows of listEnemy2 for the three slots. They are filled only in opponent mode; in partner
    /// mode all three stay 0.
    /// </summary>
    private int[] enemy = new int[3];
    public Flowchart flowchart;

    void Start()
    {
        audioSource = gameObject.GetComponent<AudioSource>();

        // nextScene is read here and cleared just after. Clearing it is required, because
        // FixedUpdate would otherwise load the Loading scene again at once.
        if (GManager.instance.nextScene == "BattleSele")
        {
            scene = 1;
            SoundManager.soundManager.PlayBgm(BGMType.select);
        }
        if (GManager.instance.nextScene == "ChaSele")
        {
            scene = 2;
            // Partner mode plays Enter once on arrival, and further down it asks for the Title
            // track. Arriving straight from the title screen, PlayBgm sees Title already playing
            // and leaves it running.
            audioSource.PlayOneShot(Enter);
        }
        GManager.instance.nextScene = "";
        GManager.instance.gameState = "";
        GManager.instance.selectKekka = 0;
        // -7.7 is the cursor x of the leftmost slot; the three slots sit 5.3 apart, at -7.7, -2.4
        // and 2.9.
        GManager.instance.CurX = -7.7f;

        //オブジェ取得
        rank = GameObject.Find("rank");
        rankCom = rank.GetComponent<Text>();

        hint = GameObject.Find("hint");
        hintCom = hint.GetComponent<Text>();

        // The select and reward objects are looked up in both modes, but only opponent mode uses
        // them.
        select1 = GameObject.Find("select1");
        select2 = GameObject.Find("select2");
        select3 = GameObject.Find("select3");

        reward1 = GameObject.Find("reward1");
        reward2 = GameObject.Find("reward2");
        reward3 = GameObject.Find("reward3");

        if (scene == 1)
        {
            if (GManager.instance.Language == 0) hintCom.text = "戦う相手を選んでね";
            else if (GManager.instance.Language == 1) hintCom.text = "Select your opponent";
            else if (GManager.instance.Language == 2) hintCom.text = "請選擇要戰鬥的對手";
            else if (GManager.instance.Language == 3) hintCom.text = "싸울 상대를 선택해 주세요";
        }
        else if (scene == 2)
        {
            if (GManager.instance.Language == 0) hintCom.text = "パートナーを選んでね";
            else if (GManager.instance.Language == 1) hintCom.text = "Choose your partner";
            else if (GManager.instance.Language == 2) hintCom.text = "選擇您的合作夥伴";
            else if (GManager.instance.Language == 3) hintCom.text = "파트너를 선택하세요";

            // Only the first bubble stays visible at start, because the cursor begins on slot 0,
            // the MOMO body. keypush swaps which bubble is visible as the cursor moves.
            hukidaisi = GameObject.Find("hukidaisi");
            hukidaisi1 = GameObject.Find("hukidaisi1");
            hukidaisi2 = GameObject.Find("hukidaisi2");
            hukidaisi1.gameObject.SetActive(false);
            hukidaisi2.gameObject.SetActive(false);

            huki = GameObject.Find("huki");
            hukiCom = huki.GetComponent<Text>();

            huki1 = GameObject.Find("huki1");
            huki1Com = huki1.GetComponent<Text>();

            huki2 = GameObject.Find("huki2");
            huki2Com = huki2.GetComponent<Text>();

            //BGM
            SoundManager.soundManager.PlayBgm(BGMType.Title);

            if (GManager.instance.Language == 0)
                hukiCom.text = "TYPE:MOMO\n得手不得手は特になし。運が良い。好感度もほどよく上がりやすい、初心者向けボディ。";
            else if (GManager.instance.Language == 1)
                hukiCom.text = "TYPE: MOMO\nShe has no pros or cons. Lucky girl. Affection increases easily, For beginners.";
            else if (GManager.instance.Language == 2)
                hukiCom.text = "TYPE:桃子\n無明顯特長或弱點。運氣好。好感度較容易提升，是適合初學者的角色。";
            else if (GManager.instance.Language == 3)
                hukiCom.text = "TYPE:모모\n특별한 장단점은 없고 운이 좋음. 호감도가 적당히 오르기 쉬운 초보자용 캐릭터.";
        }

        //ランク
        if (scene == 1)
        {
            float reward;
            // rank is matched against the float constants 0 to 5, so only those exact values
            // match. Any other value leaves the rank label as placed in the scene, all enemy slots
            // at 0 and BattleBg unchanged.
            switch (GManager.instance.rank)
            {
                case 0f:
                    rankCom.text = "<color=#98fb98>E</color> Rank";

                    // Each rank fixes which three listEnemy2 rows fill the slots and which
                    // BattleBg value is stored.
                    enemy[0] = 0;
                    enemy[1] = 1;
                    enemy[2] = 5;

                    GManager.instance.BattleBg = 2;
                    break;
                case 1f:
                    rankCom.text = "<color=#98fb98>D</color> Rank";

                    enemy[0] = 3;
                    enemy[1] = 4;
                    enemy[2] = 2;

                    GManager.instance.BattleBg = 1;
                    break;
                case 2f:
                    rankCom.text = "<color=#87cefa>C</color> Rank";

                    enemy[0] = 0;
                    enemy[1] = 1;
                    enemy[2] = 7;

                    GManager.instance.BattleBg = 2;
                    break;
                case 3f:
                    rankCom.text = "<color=#87cefa>B</color> Rank";

                    enemy[0] = 3;
                    enemy[1] = 4;
                    enemy[2] = 10;

                    GManager.instance.BattleBg = 1;
                    break;
                case 4f:
                    rankCom.text = "<color=#ffff00>A</color> Rank";

                    enemy[0] = 1;
                    enemy[1] = 4;
                    enemy[2] = 6;

                    GManager.instance.BattleBg = 3;
                    break;
                case 5f:
                    rankCom.text = "<color=#ffc0cb>S</color> Rank";

                    enemy[0] = 8;
                    enemy[1] = 11;
                    enemy[2] = 9;

                    GManager.instance.BattleBg = 4;
                    break;
            }

            // Column 4 of each row is appended to select to form the Animator state name. For
            // example, a row holding 3 there plays the state select3.
            select1.GetComponent<Animator>().Play("select" + GManager.instance.listEnemy2[enemy[0], 4].ToString());
            select2.GetComponent<Animator>().Play("select" + GManager.instance.listEnemy2[enemy[1], 4].ToString());
            select3.GetComponent<Animator>().Play("select" + GManager.instance.listEnemy2[enemy[2], 4].ToString());

            reward1Com = reward1.GetComponent<Text>();
            reward2Com = reward2.GetComponent<Text>();
            reward3Com = reward3.GetComponent<Text>();
            // The reward is column 2 of the row times a rank multiplier. Rank 0 uses (0+1)*2 = 2
            // and higher ranks use rank*2, so ranks 0 and 1 both double the value and rank 5
            // multiplies it by 10. A row value of 50 shows 100G at E or D rank and 500G at S rank.
            if (GManager.instance.rank == 0)
            {
                reward = GManager.instance.listEnemy2[enemy[0], 2] * ((GManager.instance.rank + 1) * 2);
                reward1Com.text = reward.ToString() + "G";
                reward = GManager.instance.listEnemy2[enemy[1], 2] * ((GManager.instance.rank + 1) * 2);
                reward2Com.text = reward.ToString() + "G";
                reward = GManager.instance.listEnemy2[enemy[2], 2] * ((GManager.instance.rank + 1) * 2);
                reward3Com.text = reward.ToString() + "G";
            }
            else
            {
                reward = GManager.instance.listEnemy2[enemy[0], 2] * (GManager.instance.rank * 2);
                reward1Com.text = reward.ToString() + "G";
                reward = GManager.instance.listEnemy2[enemy[1], 2] * (GManager.instance.rank * 2);
                reward2Com.text = reward.ToString() + "G";
                reward = GManager.instance.listEnemy2[enemy[2], 2] * (GManager.instance.rank * 2);
                reward3Com.text = reward.ToString() + "G";
            }
        }
    }

    void Update()
    {
        // Input is ignored only while gameState is talk; any other state, including main, lets it
        // through.
        if (GManager.instance.gameState == "talk")
        {
            return;
        }
        else
        {
            // bat1 is set to 0 by Title.talkEnd, so the first visit in opponent mode plays story1
            // with the language suffix. Setting bat1 to 1 keeps that conversation from repeating.
            if (GManager.instance.bat1 == 0 && scene == 1)
            {
                GManager.instance.gameState = "talk";
                flowchart.SendFungusMessage("story1" + GManager.instance.Lan);
                GManager.instance.bat1 = 1;
            }
        }

        if (Input.GetButtonDown("Submit"))
        {
            keypush(0);
        }
        // Cancel works only in opponent mode, so a partner choice cannot be backed out of.
        if (Input.GetButtonDown("Cancel") && scene == 1)
        {
            keypush(-1);
        }

        //十字キー左右
        if (Input.anyKey)
        {
            // GetKeyDown is true only on the press frame, so a held arrow moves the cursor one
            // slot.
            if (Input.GetKeyDown(KeyCode.RightArrow)) keypush(1);
            if (Input.GetKeyDown(KeyCode.LeftArrow)) keypush(2);
        }
    }
    /// <summary>
    /// key -1 cancels, 0 confirms, 1 moves right and 2 moves left. Only 1 and 2 reach the wrap,
    /// tween and bubble update at the end.
    /// </summary>
    void keypush(int key)
    {
        //キャンセル
        if (key == -1)
        {
            audioSource.PlayOneShot(Booo);

            // Only the target is recorded here. FixedUpdate then loads the Loading scene with this
            // value still in nextScene.
            GManager.instance.nextScene = "myRoom";
        }

        //キャラセレのタップ
        if (key == 0)
        {
            // In partner mode this stores 0, because enemy is never filled in that mode.
            GManager.instance.enemyNo = enemy[GManager.instance.selectKekka];

            if (scene == 1)
            {
                // No sound plays for a confirmed opponent; setting nextScene ends the screen at
                // the next FixedUpdate.
                GManager.instance.nextScene = "Battle";
            }
            else
            {
                // All bubble texts are cleared and input is blocked before the partner's
                // conversation starts. Slot 0 leads to momo, slot 1 to emi, and any other value to
                // sango.
                hukiCom.text = "";
                huki1Com.text = "";
                huki2Com.text = "";
                GManager.instance.gameState = "talk";

                if (GManager.instance.selectKekka == 0)
                {
                    audioSource.PlayOneShot(voice1);
                    flowchart.SendFungusMessage("momo");
                }
                else if (GManager.instance.selectKekka == 1)
                {
                    audioSource.PlayOneShot(voice2);
                    flowchart.SendFungusMessage("emi");
                }
                else
                {
                    audioSource.PlayOneShot(voice3);
                    flowchart.SendFungusMessage("sango");
                }
            }
        }
        //カーソル右移動
        else if (key == 1)
        {
            audioSource.PlayOneShot(CurMove);
            GManager.instance.selectKekka += 1;
            // The index and x move together, and an index of -1 or 3 is corrected just below.
            GManager.instance.CurX += 5.3f;
        }
        //カーソル左移動
        else if (key == 2)
        {
            audioSource.PlayOneShot(CurMove);
            GManager.instance.selectKekka -= 1;
            GManager.instance.CurX -= 5.3f;
        }

        if (key > 0)
        {
            //カーソル位置調整
            if (GManager.instance.selectKekka == -1)
            {
                GManager.instance.selectKekka = 2;
                // Wrapping left lands on the rightmost slot, whose x is -7.7 + 2 * 5.3 = 2.9.
                GManager.instance.CurX = 2.9f;
            }
            else if (GManager.instance.selectKekka == 3)
            {
                GManager.instance.selectKekka = 0;
                GManager.instance.CurX = -7.7f;
            }

            //カーソル移動
            transform.DOLocalMove(new Vector3(GManager.instance.CurX, -3.7f, 0.0f), 0.2f);

            //選択中のキャラ表示
            if (scene == 2)
            {
                // Each slot fills its own bubble in the current language, clears the other two
                // texts, and shows only its own bubble. A Language outside 0 to 3 leaves that
                // bubble's previous text in place.
                if (GManager.instance.selectKekka == 0)
                {
                    if (GManager.instance.Language == 0)
                        hukiCom.text = "TYPE:MOMO\n得手不得手は特になし。運が良い。好感度もほどよく上がりやすい、初心者向けボディ。";
                    else if (GManager.instance.Language == 1)
                        hukiCom.text = "TYPE: MOMO\nNo particular strengths or weaknesses. LCK. beginner-friendly body.";
                    else if (GManager.instance.Language == 2)
                        hukiCom.text = "TYPE:桃子\n無明顯特長或弱點。運氣好。好感度較容易提升，是適合初學者的角色。";
                    else if (GManager.instance.Language == 3)
                        hukiCom.text = "TYPE:모모\n특별한 장단점은 없고 운이 좋음. 호감도가 적당히 오르기 쉬운 초보자용 캐릭터.";

                    huki1Com.text = "";
                    huki2Com.text = "";
                    hukidaisi.gameObject.SetActive(true);
                    hukidaisi1.gameObject.SetActive(false);
                    hukidaisi2.gameObject.SetActive(false);
                }
                if (GManager.instance.selectKekka == 1)
                {
                    if (GManager.instance.Language == 0)
                        huki1Com.text = "TYPE:EMY\n勉強が得意で運動とコミュニケーションが苦手。好感度はレッスンで上がりやすい。";
                    else if (GManager.instance.Language == 1)
                        huki1Com.text = "TYPE: EMI\nGood at POW but weak in sports and talk. Love easily through lessons.";
                    else if (GManager.instance.Language == 2)
                        huki1Com.text = "TYPE:艾米\n擅長學習，運動和交流較弱。好感度容易透過課程提升。";
                    else if (GManager.instance.Language == 3)
                        huki1Com.text = "TYPE:에이미\n공부는 잘하지만 운동과 소통에 약함. 호감도는 레슨으로 올리기 쉬움.";

                    hukiCom.text = "";
                    huki2Com.text = "";
                    hukidaisi.gameObject.SetActive(false);
                    hukidaisi1.gameObject.SetActive(true);
                    hukidaisi2.gameObject.SetActive(false);
                }
                if (GManager.instance.selectKekka == 2)
                {
                    hukiCom.text = "";
                    huki1Com.text = "";
                    if (GManager.instance.Language == 0)
                        huki2Com.text = "TYPE:SANGO\nなんでもそつなくこなすお姉さんボディ。ストレスを貯めやすい。好感度はデートで上がりやすい。";
                    else if (GManager.instance.Language == 1)
                        huki2Com.text = "TYPE: CORAL\nA well-rounded body. Tends to accumulate stress. Love easily through dates.";
                    else if (GManager.instance.Language == 2)
                        huki2Com.text = "TYPE:珊瑚\n無所不能的姊姊類型角色。容易累積壓力。好感度透過約會較容易提升。";
                    else if (GManager.instance.Language == 3)
                        huki2Com.text = "TYPE:산호\n모든 것을 무리 없이 처리하는 언니 캐릭터. 스트레스가 쌓이기 쉬움. 호감도는 데이트로 올리기 쉬움.";

                    hukidaisi.gameObject.SetActive(false);
                    hukidaisi1.gameObject.SetActive(false);
                    hukidaisi2.gameObject.SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// Only partner mode changes the character. In opponent mode this method just clears gameState
    /// so that Update accepts input again.
    /// </summary>
    void talkEnd()
    {
        if (scene == 2)
        {
            //新規体の初期化
            if (GManager.instance.life < 100)
            {
                float half = GManager.instance.MaxHp / 2;
                GManager.instance.MaxHp = GManager.instance.listCha[GManager.instance.selectKekka, 0] + (int)half;
                half = GManager.instance.Gts / 2;
                GManager.instance.Gts = 5 + (int)half;
                half = GManager.instance.Pow / 2;
                GManager.instance.Pow = GManager.instance.listCha[GManager.instance.selectKekka, 1] + (int)half;
                half = GManager.instance.Lck / 2;
                GManager.instance.Lck = GManager.instance.listCha[GManager.instance.selectKekka, 2] + (int)half;
                GManager.instance.hate += 35;
                GManager.instance.haigoAisatu = 1;
                GManager.instance.gameState = "main";
            }
            else
            {
                // The coroutine is started by its name string, so renaming wait breaks this call
                // without a compile error. It switches gameState to main 0.1 seconds later, after
                // the base stats below have been set.
                StartCoroutine("wait");
                GManager.instance.MaxHp = GManager.instance.listCha[GManager.instance.selectKekka, 0];
                GManager.instance.Gts = 0;
                GManager.instance.Pow = GManager.instance.listCha[GManager.instance.selectKekka, 1];
                GManager.instance.Lck = GManager.instance.listCha[GManager.instance.selectKekka, 2];
                // This branch clears only rows 6 to 8 of column 1.
                for (int i = 6; i < 9; i++) GManager.instance.momo[i, 1] = 0;
                for (int i = 6; i < 9; i++) GManager.instance.emy[i, 1] = 0;
                for (int i = 6; i < 9; i++) GManager.instance.san[i, 1] = 0;
            }

            GManager.instance.stress = 0;
            // chaID holds the previous partner as 1 to 3. Picking the same partner again keeps a
            // third of love, so 60 becomes 20; any other pick resets love to 0.
            if (GManager.instance.chaID == GManager.instance.selectKekka + 1)
            {
                float half = GManager.instance.love / 3;
                GManager.instance.love = (int)half;
            }
            else
            {
                GManager.instance.love = 0;
            }

            // Column 0 of all three tables and the four lesson counters reset on every partner
            // pick.
            for (int i = 0; i < 9; i++) GManager.instance.momo[i, 0] = 0;
            for (int i = 0; i < 9; i++) GManager.instance.emy[i, 0] = 0;
            for (int i = 0; i < 9; i++) GManager.instance.san[i, 0] = 0;
            GManager.instance.les1 = 0;
            GManager.instance.les2 = 0;
            GManager.instance.les3 = 0;
            GManager.instance.les4 = 0;

            GManager.instance.mixShokai = 0;

            // chaID is stored one-based to match the comparison above. life 300 and nextScene
            // myRoom hand control to FixedUpdate.
            GManager.instance.chaID = GManager.instance.selectKekka + 1;
            GManager.instance.life = 300;
            GManager.instance.nextScene = "myRoom";
        }
        else
        {
            GManager.instance.gameState = "";
        }
    }
    System.Collections.IEnumerator wait()
    {
        // The 0.1-second delay means gameState becomes main on a later frame, not during this
        // call.
        yield return new WaitForSeconds(0.1f);
        GManager.instance.gameState = "main";
    }

    // シーン遷移
    void FixedUpdate()
    {
        // Every non-empty nextScene, whether Battle or myRoom, goes through the Loading scene, and
        // nextScene itself is left set.
        if (GManager.instance.nextScene != "")
        {
            SceneManager.LoadScene("Loading");
        }
    }
}
