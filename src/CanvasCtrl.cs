/*
 * Drives the on-screen canvas for a screen that shows a character's stats, the date and several
 * menus. Awake caches named scene objects once, and each method then redraws one part of the
 * screen from values held on GManager.instance. SelectKey moves a shared cursor through whichever
 * menu gameState names, keeping selectKekka (the chosen row) and CurX (the cursor's local y) in
 * step and tweening Cur with DOTween. The window methods swap the menuWin sprite loaded from
 * Resources and fill its text fields in one of four languages chosen by Language. dataHyozi clamps
 * the stats stored on GManager.instance and redraws the date, money, sliders and grades. Most
 * methods take an int flag where 1 selects one case and any other value the opposite case, and all
 * of them rely on Awake having run first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using Fungus;

/// <summary>
/// Every field below is filled in Awake by GameObject.Find and GetComponent. Later methods use
/// these cached references and never search the scene again.
/// </summary>
public class CanvasCtrl : MonoBehaviour
{
    /// <summary>
    /// These are the three standing-character objects. Awake leaves only the one matching chaID
    /// active, and StandPic drives only that one's Animator.
    /// </summary>
    GameObject chaStand;
    GameObject chaStand2;
    GameObject chaStand3;
    /// <summary>
    /// Each GameObject is paired with its Text or Image component, which is cached so that redraws
    /// write straight to the component.
    /// </summary>
    GameObject data;
    Text dataCom;
    GameObject Life;
    Text LifeCom;
    GameObject Hp;
    Text HpCom;
    GameObject Str;
    Text StrCom;
    GameObject Love;
    Text LoveCom;
    GameObject black;
    Image blackCom;
    GameObject fade;
    Image fadeCom;
    GameObject Back;
    GameObject BackPic;
    /// <summary>
    /// This is the root UI object that canvasOff toggles. The references cached under it stay valid
    /// while it is inactive.
    /// </summary>
    GameObject canvasUI;
    GameObject status;
    GameObject status2;
    GameObject Cur;
    GameObject menuWin;
    Image menuWinCom;
    GameObject winText;
    Text winTextCom;
    GameObject winText2;
    Text winText2Com;
    GameObject winText3;
    Text winText3Com;
    GameObject winText4;
    Text winText4Com;
    /// <summary>
    /// These are the sliders for stress, love and hate. dataHyozi sets their maxValue to 100 and
    /// feeds them the clamped values.
    /// </summary>
    Slider Strslider, LSlider, HSlider;
    AudioSource audioSource;
    /// <summary>
    /// These public clips are assigned in the Inspector. They play through this GameObject's
    /// AudioSource with PlayOneShot, so a new sound does not cut off one still playing.
    /// </summary>
    public AudioClip Enter, Cancel, Booo, CurMove;

    void Awake()
    {
        // The AudioSource must sit on this same GameObject; without it, every PlayOneShot call
        // throws.
        audioSource = gameObject.GetComponent<AudioSource>();
        canvasUI = GameObject.Find("CanvasUI");
        // All three stands are looked up before any of them is deactivated, because
        // GameObject.Find skips inactive objects and could not find them afterward.
        chaStand = GameObject.Find("chaStand");
        chaStand2 = GameObject.Find("chaStand2");
        chaStand3 = GameObject.Find("chaStand3");
        // Only the stand for chaID stays active. If chaID is outside 1 to 3, all three remain
        // active.
        if (GManager.instance.chaID == 1)
        {
            chaStand2.gameObject.SetActive(false);
            chaStand3.gameObject.SetActive(false);
        }
        if (GManager.instance.chaID == 2)
        {
            chaStand.gameObject.SetActive(false);
            chaStand3.gameObject.SetActive(false);
        }
        if (GManager.instance.chaID == 3)
        {
            chaStand.gameObject.SetActive(false);
            chaStand2.gameObject.SetActive(false);

        }
        // Each name below must match an active object in the scene when Awake runs. Otherwise Find
        // returns null and the GetComponent call after it throws.
        Cur = GameObject.Find("Cur");
        Back = GameObject.Find("Back");
        BackPic = GameObject.Find("BackPic");
        status = GameObject.Find("status");
        status2 = GameObject.Find("status2");
        data = GameObject.Find("dataText");
        dataCom = data.GetComponent<Text>();
        Life = GameObject.Find("Life");
        LifeCom = Life.GetComponent<Text>();
        Hp = GameObject.Find("Hp");
        HpCom = Hp.GetComponent<Text>();
        Str = GameObject.Find("Str");
        StrCom = Str.GetComponent<Text>();
        Love = GameObject.Find("Love");
        LoveCom = Love.GetComponent<Text>();
        black = GameObject.Find("black");
        blackCom = black.GetComponent<Image>();
        fade = GameObject.Find("fade");
        fadeCom = fade.GetComponent<Image>();
        menuWin = GameObject.Find("menuWin");
        menuWinCom = menuWin.GetComponent<Image>();
        winText = GameObject.Find("winText");
        winTextCom = winText.GetComponent<Text>();
        winText2 = GameObject.Find("winText2");
        winText2Com = winText2.GetComponent<Text>();
        winText3 = GameObject.Find("winText3");
        winText3Com = winText3.GetComponent<Text>();
        winText4 = GameObject.Find("winText4");
        winText4Com = winText4.GetComponent<Text>();
        // The sliders are fetched directly; only their Slider components are kept.
        Strslider = GameObject.Find("StrSlider").GetComponent<Slider>();
        LSlider = GameObject.Find("LSlider").GetComponent<Slider>();
        HSlider = GameObject.Find("HSlider").GetComponent<Slider>();
    }

    /// <summary>
    /// With 1, the cursor returns to the top of the main menu (local y 290, the same value as
    /// CurX). With 2, it goes to the top of the left-hand list at (-280, 160) used by the lesson,
    /// date and system menus. Both cases reset selectKekka to 0 so that the row and the cursor
    /// agree. Any other value only switches the Animator to emptyCur and leaves the position and
    /// the selection untouched.
    /// </summary>
    void curHyozi(int syori)//Curの飛ばし・カーソルの位置を始めに戻す
    {
        if (syori == 1)
        {
            Cur.GetComponent<Animator>().Play("cur");
            // x 426 is the main menu's column, and every main-menu move in SelectKey uses the same
            // x.
            Cur.transform.DOLocalMove(new Vector3(426, 290, 0), 0.2f);
            GManager.instance.CurX = 290f;
            GManager.instance.selectKekka = 0;
        }
        else if (syori == 2)
        {
            Cur.GetComponent<Animator>().Play("cur");
            GManager.instance.CurX = 160f;
            Cur.transform.DOLocalMove(new Vector3(-280, 160, 0), 0.2f);
            GManager.instance.selectKekka = 0;
        }
        else
        {
            Cur.GetComponent<Animator>().Play("emptyCur");
        }
    }

    /// <summary>
    /// Key codes: 99 confirms, -1 cancels, 2 moves down, 8 moves up. Any other value plays the
    /// move sound but leaves the selection unchanged. In each menu, selectKekka and CurX move in
    /// lockstep, and each wrap sets both to the far end.
    /// </summary>
    void SelectKey(int key)
    {
        // Confirm plays Enter and resets selectKekka to 0 in every state. Outside main and battle,
        // the cursor also jumps to the first slot of the left-hand list (y 160). In main and
        // battle, CurX and the cursor's position stay where they were.
        if (key == 99)
        {
            audioSource.PlayOneShot(Enter);
            GManager.instance.selectKekka = 0;
            if (GManager.instance.gameState != "main" && GManager.instance.gameState != "battle")
            {
                Cur.transform.DOLocalMove(new Vector3(-280, 160, 0), 0.2f);
                GManager.instance.CurX = 160f;
            }
        }
        else if (key == -1)
        {
            // Cancel always returns to gameState main with the cursor on the first main entry (y
            // 290), whatever state was active.
            audioSource.PlayOneShot(Cancel);
            GManager.instance.selectKekka = 0;
            Cur.transform.DOLocalMove(new Vector3(426, 290, 0), 0.2f);
            GManager.instance.CurX = 290f;
            GManager.instance.gameState = "main";
        }
        else
        {
            // Each block below tests gameState on its own. In a state none of them names, such as
            // battle, only the sound plays.
            audioSource.PlayOneShot(CurMove);
            if (GManager.instance.gameState == "main")
            {
                // The main menu has five rows, 60 units apart, starting at y 290: rows 0 to 4 sit
                // at 290, 230, 170, 110 and 50. Pressing up on row 0 gives -1, which wraps to row
                // 4 at 50. Pressing down on row 4 gives 5, which wraps to row 0 at 290.
                if (key == 2)
                {
                    GManager.instance.selectKekka += 1;
                    GManager.instance.CurX -= 60;
                }
                if (key == 8)
                {
                    GManager.instance.selectKekka -= 1;
                    GManager.instance.CurX += 60;
                }
                if (GManager.instance.selectKekka == -1)
                {
                    GManager.instance.selectKekka = 4;
                    GManager.instance.CurX = 50f;
                }
                if (GManager.instance.selectKekka == 5)
                {
                    GManager.instance.selectKekka = 0;
                    GManager.instance.CurX = 290f;
                }
                // The target y comes from CurX, not from the cursor's current transform, so a key
                // pressed mid-tween still lands on the right slot.
                Cur.transform.DOLocalMove(new Vector3(426, GManager.instance.CurX, 0), 0.2f);
            }
            // The language menu has four rows, 35 apart, starting at y 0 (0, -35, -70, -105). This
            // matches the four entries SystemLan lists and the (-80, 0) start it sets. Pressing up
            // on row 0 wraps to row 3 at -105, and pressing down on row 3 wraps to row 0 at 0.
            if (GManager.instance.gameState == "gengo")
            {
                if (key == 2)
                {
                    GManager.instance.selectKekka += 1;
                    GManager.instance.CurX -= 35;
                }
                if (key == 8)
                {
                    GManager.instance.selectKekka -= 1;
                    GManager.instance.CurX += 35;
                }
                if (GManager.instance.selectKekka == -1)
                {
                    GManager.instance.selectKekka = 3;
                    GManager.instance.CurX = -105f;
                }
                if (GManager.instance.selectKekka == 4)
                {
                    GManager.instance.selectKekka = 0;
                    GManager.instance.CurX = 0f;
                }

                Cur.transform.DOLocalMove(new Vector3(-80, GManager.instance.CurX, 0), 0.2f);
            }
            // The title prompt has two rows: row 0 at y -35 and row 1 at -70, the layout SystemTl
            // starts from. For example, pressing down from row 0 gives selectKekka 1 and CurX -70.
            // Pressing down again gives 2, which wraps to row 0 and resets CurX to -35.
            if (GManager.instance.gameState == "title")
            {
                if (key == 2)
                {
                    GManager.instance.selectKekka += 1;
                    GManager.instance.CurX -= 35;
                }
                if (key == 8)
                {
                    GManager.instance.selectKekka -= 1;
                    GManager.instance.CurX += 35;
                }
                if (GManager.instance.selectKekka == -1)
                {
                    GManager.instance.selectKekka = 1;
                    GManager.instance.CurX = -70f;
                }
                if (GManager.instance.selectKekka == 2)
                {
                    GManager.instance.selectKekka = 0;
                    GManager.instance.CurX = -35f;
                }

                Cur.transform.DOLocalMove(new Vector3(-80, GManager.instance.CurX, 0), 0.2f);
            }
            // Lesson, date and system share one list at x -280 with rows 54 apart from y 160, but
            // they have 8, 6 and 5 rows. The last row's y is 160 - 54 × (rows - 1); for example,
            // lesson row 7 is at 160 - 378 = -218.
            if (GManager.instance.gameState == "lesson" || GManager.instance.gameState == "date" || GManager.instance.gameState == "system")
            {
                if (key == 2)
                {
                    GManager.instance.selectKekka += 1;
                    GManager.instance.CurX -= 54;
                }
                if (key == 8)
                {
                    GManager.instance.selectKekka -= 1;
                    GManager.instance.CurX += 54;
                }
                // Pressing up on row 0 wraps to the last row of the current menu, and the branches
                // below pick that row and its y per state.
                if (GManager.instance.selectKekka == -1)
                {
                    if (GManager.instance.gameState == "lesson")
                    {
                        GManager.instance.selectKekka = 7;
                        GManager.instance.CurX = -218f;
                    }
                    else
                    if (GManager.instance.gameState == "date")
                    {
                        GManager.instance.selectKekka = 5;
                        GManager.instance.CurX = -110f;
                    }
                    else
                    {
                        GManager.instance.selectKekka = 4;
                        GManager.instance.CurX = -56f;
                    }
                }
                // Each wrap-down check also tests gameState, because the overflow index differs
                // per menu. Without that test, the date menu's valid last row 5 would be caught by
                // the system check and snap back to row 0.
                if (GManager.instance.selectKekka == 8 && GManager.instance.gameState == "lesson")
                {
                    GManager.instance.selectKekka = 0;
                    GManager.instance.CurX = 160f;
                }
                if (GManager.instance.selectKekka == 6 && GManager.instance.gameState == "date")
                {
                    GManager.instance.selectKekka = 0;
                    GManager.instance.CurX = 160f;
                }
                if (GManager.instance.selectKekka == 5 && GManager.instance.gameState == "system")
                {
                    GManager.instance.selectKekka = 0;
                    GManager.instance.CurX = 160f;
                }
                Cur.transform.DOLocalMove(new Vector3(-280, GManager.instance.CurX, 0), 0.2f);
            }
        }
    }

    /// <summary>
    /// With 1, lessonOn shows the lesson window: the basic courses go to winText and the four
    /// advanced courses to winText2. Each advanced course shows its effects only once its stat
    /// threshold is met, and a locked label otherwise. Any other value swaps in the empty1 image
    /// and clears winText, winText2 and winText3.
    /// </summary>
    void lessonOn(int shoriX)
    {
        if (shoriX == 1)
        {
            // Resources.Load needs a Texture2D named menuWin in a Resources folder. If it is
            // missing or is not a texture, img is null and img.width throws.
            Texture2D img = Resources.Load("menuWin") as Texture2D;
            // The sprite covers the whole texture, with its pivot at the bottom-left corner
            // (Vector2.zero).
            menuWinCom.sprite = Sprite.Create(img, new Rect(0f, 0f, img.width, img.height), Vector2.zero);
            // Language selects the text: 0 Japanese, 1 English, 2 Chinese, 3 Korean. Any other
            // value leaves the texts as they were, although the window image still changes.
            if (GManager.instance.Language == 0)
            {
                winTextCom.text = "走り込み 【HP↑】 \n水泳教室 【GTS↑】\n学習塾 【POW↑】\nヨガ教室 【LCK↑】";
                // The thresholds are MaxHp 70, Gts 20, Pow 40 and Lck 20, each tested with >=. For
                // example, MaxHp 69 shows the first advanced course as locked and 70 unlocks it.
                // The same four thresholds repeat in every language branch.
                if (GManager.instance.MaxHp >= 70f)
                {
                    // The first advanced line is assigned with =, so text from an earlier opening
                    // is replaced. The next three lines are appended, each with a leading newline.
                    winText2Com.text = "超・走り込み 【HP↑↑・POW↓】";
                }
                else
                {
                    winText2Com.text = "超・走り込み 【まだ行けません】";
                }
                if (GManager.instance.Gts >= 20f)
                {
                    winText2Com.text += "\n上級水泳教室 【GTS↑↑・LCK↓】";
                }
                else
                {
                    winText2Com.text += "\n上級水泳教室 【まだ行けません】";
                }
                if (GManager.instance.Pow >= 40f)
                {
                    winText2Com.text += "\n上級学習塾 【POW↑↑・GTS↓】";
                }
                else
                {
                    winText2Com.text += "\n上級学習塾 【まだ行けません】";
                }
                if (GManager.instance.Lck >= 20f)
                {
                    winText2Com.text += "\n上級ヨガ教室 【LCK↑↑・HP↓】";
                }
                else
                {
                    winText2Com.text += "\n上級ヨガ教室 【まだ行けません】";
                }
            }
            else
            if (GManager.instance.Language == 1)
            {
                winTextCom.text = "Running Training 【HP↑】\nSwimming Classes 【GTS↑】\nStudy Classes 【POW↑】\nYoga Classes 【LCK↑】";
                if (GManager.instance.MaxHp >= 70f)
                {
                    winText2Com.text = "Super Running Training 【HP↑↑・POW↓】";
                }
                else
                {
                    winText2Com.text = "Super Running Training 【too early】";
                }
                if (GManager.instance.Gts >= 20f)
                {
                    winText2Com.text += "\nSuper Swimming Classes 【GTS↑↑・LCK↓】";
                }
                else
                {
                    winText2Com.text += "\nSuper Swimming Classes 【too early】";
                }
                if (GManager.instance.Pow >= 40f)
                {
                    winText2Com.text += "\nSuper Study Classes 【POW↑↑・GTS↓】";
                }
                else
                {
                    winText2Com.text += "\nSuper Study Classes 【too early】";
                }
                if (GManager.instance.Lck >= 20f)
                {
                    winText2Com.text += "\nSuper Yoga Classes 【LCK↑↑・HP↓】";
                }
                else
                {
                    winText2Com.text += "\nSuper Yoga Classes 【too early】";
                }
            }
            else
            if (GManager.instance.Language == 2)
            {
                winTextCom.text = "跑步訓練 【HP↑】\n游泳課程 【GTS↑】\n補習班 【POW↑】\n瑜伽課程 【LCK↑】";
                if (GManager.instance.MaxHp >= 70f)
                {
                    winText2Com.text = "超級跑步訓練 【HP↑↑・POW↓】";
                }
                else
                {
                    winText2Com.text = "超級跑步訓練 【太早了】";
                }
                if (GManager.instance.Gts >= 20f)
                {
                    winText2Com.text += "\n高級游泳課程 【GTS↑↑・LCK↓】";
                }
                else
                {
                    winText2Com.text += "\n高級游泳課程 【太早了】";
                }
                if (GManager.instance.Pow >= 40f)
                {
                    winText2Com.text += "\n高級補習班 【POW↑↑・GTS↓】";
                }
                else
                {
                    winText2Com.text += "\n高級補習班 【太早了】";
                }

                if (GManager.instance.Lck >= 20f)
                {
                    winText2Com.text += "\n高級瑜伽課程 【LCK↑↑・HP↓】";
                }
                else
                {
                    winText2Com.text += "\n高級瑜伽課程 【太早了】";
                }

            }
            else
            if (GManager.instance.Language == 3)
            {
                winTextCom.text = "달리기 훈련 【HP↑】 \n수영 교실 【GTS↑】\n학원 【POW↑】\n요가 교실 【LCK↑】";
                if (GManager.instance.MaxHp >= 70f)
                {
                    winText2Com.text = "슈퍼 달리기 훈련 【HP↑↑・POW↓】";
                }
                else
                {
                    winText2Com.text = "슈퍼 달리기 훈련 【아직 이릅니다】";
                }
                if (GManager.instance.Gts >= 20f)
                {
                    winText2Com.text += "\n고급 수영 교실 【GTS↑↑・LCK↓】";
                }
                else
                {
                    winText2Com.text += "\n고급 수영 교실 【아직 이릅니다】";
                }
                if (GManager.instance.Pow >= 40f)
                {
                    winText2Com.text += "\n고급 학원 수업 【POW↑↑・GTS↓】";
                }
                else
                {
                    winText2Com.text += "\n고급 학원 수업 【아직 이릅니다】";
                }

                if (GManager.instance.Lck >= 20f)
                {
                    winText2Com.text += "\n고급 요가 교실 【LCK↑↑・HP↓】";
                }
                else
                {
                    winText2Com.text += "\n고급 요가 교실 【아직 이릅니다】";
                }

            }
        }
        else
        {
            // Closing loads empty1 the same way, so that texture must also exist in Resources.
            Texture2D img = Resources.Load("empty1") as Texture2D;
            menuWinCom.sprite = Sprite.Create(img, new Rect(0f, 0f, img.width, img.height), Vector2.zero);
            winTextCom.text = "";
            winText3Com.text = "";
            winText2Com.text = "";
        }
    }

    /// <summary>
    /// With 1, DateOn shows the date window: six destinations in winText and their costs in
    /// winText3, matched line by line. For example, the third line pairs the shopping mall with
    /// ￥2400. The six lines match the six rows SelectKey allows in the date state.
    /// </summary>
    void DateOn(int shoriX)
    {
        if (shoriX == 1)
        {
            Texture2D img = Resources.Load("menuWin1-2") as Texture2D;
            menuWinCom.sprite = Sprite.Create(img, new Rect(0f, 0f, img.width, img.height), Vector2.zero);
            // The prices are the same in every language and are written before the language check,
            // so they appear even if Language is outside 0 to 3.
            winText3Com.text = "￥0\n￥1000\n￥2400\n￥3200\n￥6000\n￥10000";
            if (GManager.instance.Language == 0)
            {
                winTextCom.text = "公園\nカラオケ\nショッピングモール\n高級レストラン\n大人のお店\n温泉宿";
            }
            else
            if (GManager.instance.Language == 1)
            {
                winTextCom.text = "Park\nKaraoke\nShopping Mall\nFine Dining Restaurant\nBar\nonsen inn";
            }
            else
           if (GManager.instance.Language == 2)
            {
                winTextCom.text = "公園\n卡拉OK\n購物中心\n高級餐廳\n酒店\n溫泉旅館";
            }
            else
            if (GManager.instance.Language == 3)
            {
                winTextCom.text = "공원\n노래방\n쇼핑몰\n고급 레스토랑\n어른들의 가게\n온천 여관";
            }
        }
        else
        {
            Texture2D img = Resources.Load("empty1") as Texture2D;
            menuWinCom.sprite = Sprite.Create(img, new Rect(0f, 0f, img.width, img.height), Vector2.zero);
            winTextCom.text = "";
            winText3Com.text = "";
            winText2Com.text = "";
        }
    }
    /// <summary>
    /// With 1, SystemOn lists five system entries, matching the five rows of SelectKey's system
    /// state. The third entry's wording depends on GManager.instance.window: 0 shows the
    /// full-screen toggle label and any other value shows the window toggle label. Any other shoriX
    /// swaps in empty1 and clears winText only.
    /// </summary>
    void SystemOn(int shoriX)
    {
        if (shoriX == 1)
        {
            Texture2D img = Resources.Load("menuWin1-3") as Texture2D;
            menuWinCom.sprite = Sprite.Create(img, new Rect(0f, 0f, img.width, img.height), Vector2.zero);
            if (GManager.instance.window == 0)
            {
                if (GManager.instance.Language == 0)
                {
                    winTextCom.text = "セーブ\n言語選択\nフルスクリーン切替\nステータスの説明\nタイトルへ";
                }
                else
                if (GManager.instance.Language == 1)
                {
                    winTextCom.text = "Save\nLanguage Select\nFullscreen Toggle\nStatus Explanation\nTo Title";
                }
                else
                if (GManager.instance.Language == 2)
                {
                    winTextCom.text = "存檔\n語言選擇\n全螢幕切換\n狀態說明\n回到標題畫面";
                }
                else
                if (GManager.instance.Language == 3)
                {
                    winTextCom.text = "저장\n언어 선택\n전체 화면 모드\n상태 설명\n메인 화면으로 이동";
                }
            }
            else
            {
                if (GManager.instance.Language == 0)
                {
                    winTextCom.text = "セーブ\n言語選択\nウィンドウ切替\nステータスの説明\nタイトルへ";
                }
                else
                if (GManager.instance.Language == 1)
                {
                    winTextCom.text = "Save\nLanguage Select\nWindow Toggle\nStatus Explanation\nTo Title";
                }
                else
                if (GManager.instance.Language == 2)
                {
                    winTextCom.text = "存檔\n語言選擇\n視窗模式切換\n狀態說明\n回到標題畫面";
                }
                else
                if (GManager.instance.Language == 3)
                {
                    winTextCom.text = "저장\n언어 선택\n창 모드\n상태 설명\n메인 화면으로 이동";
                }
            }
        }
        else
        {
            Texture2D img = Resources.Load("empty1") as Texture2D;
            menuWinCom.sprite = Sprite.Create(img, new Rect(0f, 0f, img.width, img.height), Vector2.zero);
            winTextCom.text = "";
        }
    }
    /// <summary>
    /// With 1, SystemTl plays Enter, opens the return-to-title prompt in winText4 and puts the
    /// cursor on the title layout's row 0 at (-80, -35) with CurX -35. This matches the two Yes/No
    /// rows SelectKey handles in the title state. gameState itself is not set here.
    /// </summary>
    void SystemTl(int shoriX)
    {
        if (shoriX == 1)
        {
            audioSource.PlayOneShot(Enter);
            GManager.instance.selectKekka = 0;
            GManager.instance.CurX = -35f;
            // The tween target is written as a literal here, so it must stay equal to the CurX
            // value set just above.
            Cur.transform.DOLocalMove(new Vector3(-80, -35, 0), 0.2f);
            Texture2D img = Resources.Load("menuWin1-4") as Texture2D;
            menuWinCom.sprite = Sprite.Create(img, new Rect(0f, 0f, img.width, img.height), Vector2.zero);
            if (GManager.instance.Language == 0)
            {
                winText4Com.text = "タイトルに戻ります。\n\n【◯はい】\n【×いいえ】";
            }
            else
            if (GManager.instance.Language == 1)
            {
                winText4Com.text = "Back to the title.\n\n【◯Yes】\n【×No】";
            }
            else
            if (GManager.instance.Language == 2)
            {
                winText4Com.text = "回到標題。\n\n【◯Yes】\n【×No】";
            }
            else
            if (GManager.instance.Language == 3)
            {
                winText4Com.text = "제목으로 돌아가기．\n\n【◯Yes】\n【×No】";
            }
        }
        else
        {
            // Closing the prompt clears winText4 only, and the menuWin image becomes empty1.
            Texture2D img = Resources.Load("empty1") as Texture2D;
            menuWinCom.sprite = Sprite.Create(img, new Rect(0f, 0f, img.width, img.height), Vector2.zero);
            winText4Com.text = "";
        }
    }
    /// <summary>
    /// With 1, SystemLan plays Enter and opens the language picker at the language layout's row 0
    /// (-80, 0). The four languages are listed in the same order as the Language codes 0 to 3 used
    /// by the other methods.
    /// </summary>
    void SystemLan(int shoriX)
    {
        if (shoriX == 1)
        {
            audioSource.PlayOneShot(Enter);
            GManager.instance.selectKekka = 0;
            GManager.instance.CurX = 0f;
            Cur.transform.DOLocalMove(new Vector3(-80, 0, 0), 0.2f);
            Texture2D img = Resources.Load("menuWin1-4") as Texture2D;
            menuWinCom.sprite = Sprite.Create(img, new Rect(0f, 0f, img.width, img.height), Vector2.zero);
            // The picker text is written once for every language, because each entry appears in
            // its own script.
            winText4Com.text = "Select language\n\n【日本語】\n【English】\n【中文】\n【한국어】";
        }
        else
        {
            Texture2D img = Resources.Load("empty1") as Texture2D;
            menuWinCom.sprite = Sprite.Create(img, new Rect(0f, 0f, img.width, img.height), Vector2.zero);
            winText4Com.text = "";
        }
    }
    /// <summary>
    /// With 1, both status panels slide up over 0.5 s; any other value slides them back down. Only
    /// y changes: status moves between -261.5 and -458.5, and status2 between -204 and -516.
    /// </summary>
    void statusIn(int shoriX)
    {
        if (shoriX == 1)
        {
            status.transform.DOLocalMove(new Vector3(-501.5f, -261.5f, 0), 0.5f);
            status2.transform.DOLocalMove(new Vector3(513, -204f, 0), 0.5f);
        }

        else
        {
            status.transform.DOLocalMove(new Vector3(-501.5f, -458.5f, 0), 0.5f);
            status2.transform.DOLocalMove(new Vector3(513, -516f, 0), 0.5f);
        }
    }

    /// <summary>
    /// With 1, the active stand plays its normal animation while stress is below 50 and its -2
    /// variant from 50 up; for example, chaID 2 with stress 50 plays cha2-2. Any other value plays
    /// that stand's empty state. Only the stand matching chaID is touched, the same one Awake left
    /// active.
    /// </summary>
    void StandPic(int shoriX)
    {
        if (shoriX == 1)
        {
            if (GManager.instance.stress < 50f)
            {
                if (GManager.instance.chaID == 1)
                {
                    chaStand.GetComponent<Animator>().Play("cha1");
                }
                else
                if (GManager.instance.chaID == 2)
                {
                    chaStand2.GetComponent<Animator>().Play("cha2");
                }
                else
                if (GManager.instance.chaID == 3)
                {
                    chaStand3.GetComponent<Animator>().Play("cha3");
                }
            }
            else
            {
                if (GManager.instance.chaID == 1)
                {
                    chaStand.GetComponent<Animator>().Play("cha1-2");
                }
                else
               if (GManager.instance.chaID == 2)
                {
                    chaStand2.GetComponent<Animator>().Play("cha2-2");
                }
                else
               if (GManager.instance.chaID == 3)
                {
                    chaStand3.GetComponent<Animator>().Play("cha3-2");
                }
            }

        }
        else
        {
            if (GManager.instance.chaID == 1)
            {
                chaStand.GetComponent<Animator>().Play("empty");
            }
            else
            if (GManager.instance.chaID == 2)
            {
                chaStand2.GetComponent<Animator>().Play("empty2");
            }
            else
            if (GManager.instance.chaID == 3)
            {
                chaStand3.GetComponent<Animator>().Play("empty3");
            }
        }
    }

    /// <summary>
    /// The background is chosen from stress in two ways. The frame on Back switches from backWin to
    /// backWin2 at 75. The room picture uses three tiers (below 50, 50 to below 75, and 75 up),
    /// with the room number taken from chaID. For example, stress 60 with chaID 3 gives backWin and
    /// room3-2. Values outside 0 to 100 simply fall into the lowest or highest tier.
    /// </summary>
    void backHyozi()
    {
        if (GManager.instance.stress < 75f)
        {
            Back.GetComponent<Animator>().Play("backWin");

        }
        else
        {
            Back.GetComponent<Animator>().Play("backWin2");

        }

        if (GManager.instance.stress < 50f)
        {
            if (GManager.instance.chaID == 1)
            {
                BackPic.GetComponent<Animator>().Play("room1-1");
            }
            else
            if (GManager.instance.chaID == 2)
            {
                BackPic.GetComponent<Animator>().Play("room2-1");
            }
            else
            if (GManager.instance.chaID == 3)
            {
                BackPic.GetComponent<Animator>().Play("room3-1");
            }
        }
        else
        if (GManager.instance.stress < 75f)
        {
            if (GManager.instance.chaID == 1)
            {
                BackPic.GetComponent<Animator>().Play("room1-2");
            }
            else
            if (GManager.instance.chaID == 2)
            {
                BackPic.GetComponent<Animator>().Play("room2-2");
            }
            else
            if (GManager.instance.chaID == 3)
            {
                BackPic.GetComponent<Animator>().Play("room3-2");
            }
        }
        else
        {
            if (GManager.instance.chaID == 1)
            {
                BackPic.GetComponent<Animator>().Play("room1-3");
            }
            else
            if (GManager.instance.chaID == 2)
            {
                BackPic.GetComponent<Animator>().Play("room2-3");
            }
            else
            if (GManager.instance.chaID == 3)
            {
                BackPic.GetComponent<Animator>().Play("room3-3");
            }
        }
    }

    /// <summary>
    /// dataHyozi rebuilds the whole readout from GManager.instance and also clamps its stats in
    /// place, so calling it changes the stored values as well as the display. dataCom gets the
    /// year, season and week; LifeCom the days left and the money; the sliders stress, love and
    /// hate; HpCom four stat lines with letter grades; and LoveCom love and hate out of 100.
    /// </summary>
    void dataHyozi()
    {
        // データの表示
        if (GManager.instance.Language == 0)
        {
            // Each branch starts with =, so the readout is rebuilt from scratch, and the later
            // steps append with +=.
            dataCom.text = (GManager.instance.dateY.ToString()) + "年目";
        }
        else
        if (GManager.instance.Language == 1)
        {
            dataCom.text = (GManager.instance.dateY.ToString()) + "year";
        }
        else
        if (GManager.instance.Language == 2)
        {
            dataCom.text = (GManager.instance.dateY.ToString()) + "年目";
        }
        else
        if (GManager.instance.Language == 3)
        {
            dataCom.text = (GManager.instance.dateY.ToString()) + "년차";
        }

        // dateM 0 to 3 picks the season and the rich-text color tag that opens before its name;
        // the matching </color> is added together with the week below. The English season ends
        // with a newline, which puts the week on its own line, while the other languages keep the
        // week on the same line.
        if (GManager.instance.dateM == 0)
        {
            if (GManager.instance.Language == 0)
            {
                dataCom.text += "\n<color=#c71585>" + "春の月　";
            }
            else
            if (GManager.instance.Language == 1)
            {
                dataCom.text += "\n<color=#c71585>" + "Spring month\n";
            }
            else
            if (GManager.instance.Language == 2)
            {
                dataCom.text += "\n<color=#c71585>" + "春之月";
            }
            else
            if (GManager.instance.Language == 3)
            {
                dataCom.text += "\n<color=#c71585>" + "봄의 달  ";
            }
        }
        else
        if (GManager.instance.dateM == 1)
        {
            if (GManager.instance.Language == 0)
            {
                dataCom.text += "\n<color=#4169e1>" + "夏の月　";
            }
            else
            if (GManager.instance.Language == 1)
            {
                dataCom.text += "\n<color=#4169e1>" + "Summer month\n";
            }
            else
            if (GManager.instance.Language == 2)
            {
                dataCom.text += "\n<color=#4169e1>" + "夏之月";
            }
            else
            if (GManager.instance.Language == 3)
            {
                dataCom.text += "\n<color=#4169e1>" + "여름의 달  ";
            }
        }
        else
        if (GManager.instance.dateM == 2)
        {
            if (GManager.instance.Language == 0)
            {
                dataCom.text += "\n<color=#8b4513>" + "秋の月　";
            }
            else
            if (GManager.instance.Language == 1)
            {
                dataCom.text += "\n<color=#8b4513>" + "Autumn month\n";
            }
            else
            if (GManager.instance.Language == 2)
            {
                dataCom.text += "\n<color=#8b4513>" + "秋之月";
            }
            else
            if (GManager.instance.Language == 3)
            {
                dataCom.text += "\n<color=#8b4513>" + "가을의 달  ";
            }
        }
        else
        if (GManager.instance.dateM == 3)
        {
            if (GManager.instance.Language == 0)
            {
                dataCom.text += "\n<color=#696969>" + "冬の月　";
            }
            else
            if (GManager.instance.Language == 1)
            {
                dataCom.text += "\n<color=#696969>" + "Winter month\n";
            }
            else
            if (GManager.instance.Language == 2)
            {
                dataCom.text += "\n<color=#696969>" + "冬之月";
            }
            else
            if (GManager.instance.Language == 3)
            {
                dataCom.text += "\n<color=#696969>" + "겨울의 달  ";
            }
        }
        // Example for Language 0 with dateY 2, dateM 1 and dateW 3: dataCom becomes 2年目, then on
        // the next line the summer label in #4169e1 followed by 第3週.
        if (GManager.instance.Language == 0)
        {
            // In LifeCom, three line breaks set the money several lines below the days-left text.
            dataCom.text += "</color>" + "第" + (GManager.instance.dateW.ToString()) + "週";
            // データの表示
            LifeCom.text = "あと" + (GManager.instance.life.ToString()) + "日" + "\n\n\n" + "￥" + GManager.instance.money.ToString();
        }
        else
        if (GManager.instance.Language == 1)
        {
            dataCom.text += "</color>" + "The " + (GManager.instance.dateW.ToString()) + "week";
            // データの表示
            LifeCom.text = (GManager.instance.life.ToString()) + " days left" + "\n\n\n" + "¥" + GManager.instance.money.ToString();
        }
        else
        if (GManager.instance.Language == 2)
        {
            dataCom.text += "</color>" + "第" + (GManager.instance.dateW.ToString()) + "週";
            // データの表示
            LifeCom.text = "剩餘" + (GManager.instance.life.ToString()) + "日" + "\n\n\n" + "￥" + GManager.instance.money.ToString();
        }
        else
        if (GManager.instance.Language == 3)
        {
            dataCom.text += "</color>" + "제" + (GManager.instance.dateW.ToString()) + "주";
            // データの表示
            LifeCom.text = "남은 " + (GManager.instance.life.ToString()) + "일" + "\n\n\n" + "￥" + GManager.instance.money.ToString();
        }

        // Stress, love and hate are clamped to 0 to 100 and written back to GManager.instance
        // before the sliders read them. For example, stress 112 becomes 100 and the slider shows
        // it full.
        if (GManager.instance.stress > 100f)
        {
            GManager.instance.stress = 100f;
        }
        else
        if (GManager.instance.stress < 0f)
        {
            GManager.instance.stress = 0f;
        }

        if (GManager.instance.love > 100f)
        {
            GManager.instance.love = 100f;
        }
        else
        if (GManager.instance.love < 0f)
        {
            GManager.instance.love = 0f;
        }

        if (GManager.instance.hate > 100f)
        {
            GManager.instance.hate = 100f;
        }
        else
        if (GManager.instance.hate < 0f)
        {
            GManager.instance.hate = 0f;
        }

        // maxValue is set before value so that a value near 100 is not cut down by an older,
        // smaller maximum.
        Strslider.maxValue = 100f;
        Strslider.value = GManager.instance.stress;
        LSlider.maxValue = 100f;
        LSlider.value = GManager.instance.love;
        HSlider.maxValue = 100f;
        HSlider.value = GManager.instance.hate;
        // StrCom shows the clamped stress; a whole float prints without decimals, for example
        // 45/100.
        StrCom.text = GManager.instance.stress.ToString() + "/" + "100";

        // MaxHp and Pow have raised floors of 20 and 5, while Gts and Lck floor at 0. All four are
        // capped at 999.
        if (GManager.instance.MaxHp > 999f)
        {
            GManager.instance.MaxHp = 999f;
        }
        else
        if (GManager.instance.MaxHp < 20f)
        {
            GManager.instance.MaxHp = 20f;
        }

        if (GManager.instance.Pow > 999f)
        {
            GManager.instance.Pow = 999f;
        }
        else
        if (GManager.instance.Pow < 5f)
        {
            GManager.instance.Pow = 5f;
        }

        if (GManager.instance.Gts > 999f)
        {
            GManager.instance.Gts = 999f;
        }
        else
        if (GManager.instance.Gts < 0f)
        {
            GManager.instance.Gts = 0f;
        }

        if (GManager.instance.Lck > 999f)
        {
            GManager.instance.Lck = 999f;
        }
        else
        if (GManager.instance.Lck < 0f)
        {
            GManager.instance.Lck = 0f;
        }


        // HpCom is built as four lines, MaxHp, Gts, Pow and Lck, each number followed by a colored
        // grade. The last line has no trailing newline.
        HpCom.text = GManager.instance.MaxHp.ToString();

        // Grades are tested from S downward, so the first threshold met wins: for MaxHp, 180 gives
        // S, 150 A, 100 B, 70 C, 60 D, and anything lower E. For example, MaxHp 120 fails 180 and
        // 150, passes 100 and gets [B]. B and C share one color, and so do D and E.
        if (GManager.instance.MaxHp >= 180f)
        {
            HpCom.text += "<color=#ffa500> [S]</color>\n";
        }
        else
        if (GManager.instance.MaxHp >= 150f)
        {
            HpCom.text += "<color=#ff69b4> [A]</color>\n";
        }
        else
        if (GManager.instance.MaxHp >= 100f)
        {
            HpCom.text += "<color=#1e90ff> [B]</color>\n";
        }
        else
        if (GManager.instance.MaxHp >= 70f)
        {
            HpCom.text += "<color=#1e90ff> [C]</color>\n";
        }
        else
        if (GManager.instance.MaxHp >= 60f)
        {
            HpCom.text += "<color=#800080> [D]</color>\n";
        }
        else
        {
            HpCom.text += "<color=#800080> [E]</color>\n";
        }

        HpCom.text += GManager.instance.Gts.ToString();

        // Gts and Lck use the same S-to-C scale (70, 50, 40, 20), but their D floors differ: 10
        // for Gts and 15 for Lck.
        if (GManager.instance.Gts >= 70f)
        {
            HpCom.text += "<color=#ffa500> [S]</color>\n";
        }
        else
        if (GManager.instance.Gts >= 50f)
        {
            HpCom.text += "<color=#ff69b4> [A]</color>\n";
        }
        else
        if (GManager.instance.Gts >= 40f)
        {
            HpCom.text += "<color=#1e90ff> [B]</color>\n";
        }
        else
        if (GManager.instance.Gts >= 20f)
        {
            HpCom.text += "<color=#1e90ff> [C]</color>\n";
        }
        else
        if (GManager.instance.Gts >= 10f)
        {
            HpCom.text += "<color=#800080> [D]</color>\n";
        }
        else
        {
            HpCom.text += "<color=#800080> [E]</color>\n";
        }

        HpCom.text += GManager.instance.Pow.ToString();

        // Pow's scale is 100, 80, 60, 40, 30. Each stat's C threshold (MaxHp 70, Gts 20, Pow 40,
        // Lck 20) equals the threshold lessonOn uses to unlock that stat's advanced course.
        if (GManager.instance.Pow >= 100f)
        {
            HpCom.text += "<color=#ffa500> [S]</color>\n";
        }
        else
        if (GManager.instance.Pow >= 80f)
        {
            HpCom.text += "<color=#ff69b4> [A]</color>\n";
        }
        else
        if (GManager.instance.Pow >= 60f)
        {
            HpCom.text += "<color=#1e90ff> [B]</color>\n";
        }
        else
        if (GManager.instance.Pow >= 40f)
        {
            HpCom.text += "<color=#1e90ff> [C]</color>\n";
        }
        else
        if (GManager.instance.Pow >= 30f)
        {
            HpCom.text += "<color=#800080> [D]</color>\n";
        }
        else
        {
            HpCom.text += "<color=#800080> [E]</color>\n";
        }

        HpCom.text += GManager.instance.Lck.ToString();

        if (GManager.instance.Lck >= 70f)
        {
            HpCom.text += "<color=#ffa500> [S]</color>";
        }
        else
        if (GManager.instance.Lck >= 50f)
        {
            HpCom.text += "<color=#ff69b4> [A]</color>";
        }
        else
        if (GManager.instance.Lck >= 40f)
        {
            HpCom.text += "<color=#1e90ff> [B]</color>";
        }
        else
        if (GManager.instance.Lck >= 20f)
        {
            HpCom.text += "<color=#1e90ff> [C]</color>";
        }
        else
        if (GManager.instance.Lck >= 15f)
        {
            HpCom.text += "<color=#800080> [D]</color>";
        }
        else
        {
            HpCom.text += "<color=#800080> [E]</color>";
        }



        // Love and hate share one Text, one per line, each out of 100.
        LoveCom.text = GManager.instance.love.ToString() + "/ 100\n" + GManager.instance.hate.ToString() + "/ 100";
    }

    /// <summary>
    /// With 1, the fade Image shows the bk_black texture; any other value swaps in empty1. Only the
    /// sprite is replaced, and the Image's color is not changed here.
    /// </summary>
    void fadein(int shoriX)
    {
        if (shoriX == 1)
        {
            Texture2D img = Resources.Load("bk_black") as Texture2D;
            fadeCom.sprite = Sprite.Create(img, new Rect(0f, 0f, img.width, img.height), Vector2.zero);
        }
        else
        {
            Texture2D img = Resources.Load("empty1") as Texture2D;
            fadeCom.sprite = Sprite.Create(img, new Rect(0f, 0f, img.width, img.height), Vector2.zero);
        }
    }

    /// <summary>
    /// Only -1 hides canvasUI; any other value, including 0 and 1, shows it. This is unlike the
    /// other methods, where 1 is the case that turns something on.
    /// </summary>
    void canvasOff(int shori)
    {
        if (shori == -1)
        {
            canvasUI.SetActive(false);
        }
        else
        {
            canvasUI.SetActive(true);
        }
    }
}
