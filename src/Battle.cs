/*
 * Runs one rhythm battle scene, with its state shared through GManager.instance and a gameState
 * string that gates what Update does. Start reads the enemy, character, rank and stats, then picks
 * which sprites stay active, the music and the enemy HP, and starts gameStart, which chains to
 * gameStart2 and sets the state to "start". In "start", Update turns arrow-key presses into
 * pending lane flags, and OnTriggerStay2D turns a pending flag plus an overlapping tagged note
 * into a hit that raises AtkDamage, Combo and fever. When ComboCnt falls to zero, Update switches
 * to "attack", runs wait and invokes Attack 2.5 s later; Attack turns the hits into damage, then
 * wins, loses on turns or starts the next turn. youWin and youLose end in "keymati", where Submit
 * picks the next scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Fungus;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Battle : MonoBehaviour
{
	[SerializeField] GameObject ParentObj; // DamageをまとめるObject
	[SerializeField] GameObject DamageObj; // 生成するDamageObject
	/// <summary>
	/// PosObj plus AdjPos is the world point that ViewDamage converts to a screen position for each
	/// GOOD or PERFECT popup.
	/// </summary>
	[SerializeField] GameObject PosObj; // 敵の位置
	[SerializeField] Vector3 AdjPos; // 出現位置調整用

	/// <summary>
	/// Receives the Fungus messages this class sends, each name ending with GManager.instance.Lan:
	/// the "sousa" message on the first pause and the win and lose messages at the end of the
	/// battle.
	/// </summary>
	public Flowchart flowchart;
	/// <summary>
	/// Taken from this GameObject in Start; every voice and sound effect goes through PlayOneShot,
	/// so clips overlap instead of cutting each other off.
	/// </summary>
	private AudioSource audioSource;

	/// <summary>
	/// The V1, V2 and V3 sets are chosen by chaID 1, 2 and any other value. The start clips play in
	/// gameStart, attack clips in Attack, Fever in wait, win clips in youWin and make clips in
	/// youLose, with two variants picked by Random.Range(1, 3).
	/// </summary>
	public AudioClip V1start1;
	public AudioClip V1start2;
	public AudioClip V1attack1;
	public AudioClip V1attack2;
	public AudioClip V1Fever;
	public AudioClip V1win1;
	public AudioClip V1win2;
	public AudioClip V1make1;
	public AudioClip V1make2;

	public AudioClip V2start1;
	public AudioClip V2start2;
	public AudioClip V2attack1;
	public AudioClip V2attack2;
	public AudioClip V2Fever;
	public AudioClip V2win1;
	public AudioClip V2win2;
	public AudioClip V2make1;
	public AudioClip V2make2;

	public AudioClip V3start1;
	public AudioClip V3start2;
	public AudioClip V3attack1;
	public AudioClip V3attack2;
	public AudioClip V3Fever;
	public AudioClip V3win1;
	public AudioClip V3win2;
	public AudioClip V3make1;
	public AudioClip V3make2;

	/// <summary>
	/// Used only when eneCha is 4, 5 or 6: the start clip in gameStart and the make clip in youWin.
	/// </summary>
	public AudioClip V4start;
	public AudioClip V4make;
	public AudioClip V5start;
	public AudioClip V5make;
	public AudioClip V6start;
	public AudioClip V6make;


	/// <summary>
	/// Attack plays damage on a normal hit and CRITICAL when criHan is 1 or 2; Update plays attack
	/// on a left or right press and attack2 on an up press.
	/// </summary>
	public AudioClip damage;
	public AudioClip attack;
	public AudioClip attack2;
	public AudioClip hantei1;
	public AudioClip hantei2;
	public AudioClip CRITICAL;
	/// <summary>
	/// FxStar appears at the struck lane on each note hit, FxHart at the start of the battle and
	/// with each heal, and FxHit at a fixed point when Attack lands.
	/// </summary>
	public GameObject FxStar;
	public GameObject FxHart;
	public GameObject FxHit;

	/// <summary>
	/// Attack sends these three a "Start" message at the beginning of every turn after the first.
	/// </summary>
	private GameObject insPink;
	private GameObject insBlue;
	private GameObject insYelow;

    //キャラ画像
    private GameObject battleCha5;
    /// <summary>
    /// The enemy sprites. Start activates one of them by enemyNo (0→7, 1 or 3→5, 2 or 8→11, 4→9,
    /// 5→10, 6→6, 7→8, 9→13, 10 or 11→12, 12→14, 13→15). The same mapping is repeated in
    /// ViewDamage, ViewDamage2, Attack, AttackDam and youWin, so any change must be made in each of
    /// them.
    /// </summary>
    private GameObject battleCha6;
	private GameObject battleCha7;
	private GameObject battleCha8;
	private GameObject battleCha9;
	private GameObject battleCha10;
	private GameObject battleCha11;
	private GameObject battleCha12;
	private GameObject battleCha13;
	private GameObject battleCha14;
	private GameObject battleCha15;

	//プレイヤーアニメーション
	private GameObject btCha1;
	/// <summary>
	/// The player objects, one row per chaID 1 to 3 and one per eneCha 4 to 6. From their use in
	/// this class, the first object of a row is the intro pose, the "2" object the start and fever
	/// cut-in, the "3" object carries the battle animations, "4" is the normal end-of-turn pose,
	/// "5" the win pose and "6" the final pose.
	/// </summary>
	private GameObject btCha12;
	private GameObject btCha13;
	private GameObject btCha14;
	private GameObject btCha15;
	private GameObject btCha16;
	private GameObject btCha2;
	private GameObject btCha22;
	private GameObject btCha23;
	private GameObject btCha24;
	private GameObject btCha25;
	private GameObject btCha26;
	private GameObject btCha3;
	private GameObject btCha32;
	private GameObject btCha33;
	private GameObject btCha34;
	private GameObject btCha35;
	private GameObject btCha36;
	private GameObject btCha4;
	private GameObject btCha42;
	private GameObject btCha46;
	private GameObject btCha5;
	private GameObject btCha52;
	private GameObject btCha56;
	private GameObject btCha6;
	private GameObject btCha62;
	private GameObject btCha66;

	/// <summary>
	/// face and faceE get portraits in Start; mozi shows the banner textures start, good1, good2,
	/// youwin, youlose and empty1; turn to turn5 mark the remaining turns.
	/// </summary>
	private GameObject face;
	private Image faceCom;
	private GameObject faceE;
	private Image faceECom;
	private GameObject mozi;
	private Image moziCom;
	private GameObject turn;
	private Image turnCom;
	private GameObject turn2;
	private Image turn2Com;
	private GameObject turn3;
	private Image turn3Com;
	private GameObject turn4;
	private Image turn4Com;
	private GameObject turn5;
	private Image turn5Com;

	/// <summary>
	/// The combo counter and its "HIT!" label, written in OnTriggerStay2D and blanked by
	/// FixedUpdate while Combo is 0 and by both end coroutines.
	/// </summary>
	private GameObject Combo;
	private Text ComboCom;
	private GameObject money;
	private Text moneyCom;
	private GameObject Combo2;
	private Text Combo2Com;

	private GameObject destroyArea;
	private GameObject tougizyo;
	/// <summary>
	/// Each lane flag is 1 while a key press is pending. Update sets it on key down and clears it
	/// when no key is held, and OnTriggerStay2D clears it when the press takes a note, so one press
	/// takes at most one note in its lane.
	/// </summary>
	private int hanteiL;
	private int hanteiC;
    private int hanteiR;
	/// <summary>
	/// During a turn this counts the notes hit; Attack turns it into damage and then resets it to
	/// 0.
	/// </summary>
	private float AtkDamage;
	/// <summary>
	/// Kept as a float; the enemy is beaten only when it drops below 0, so a value of exactly 0
	/// keeps the battle going.
	/// </summary>
	private float enemyHp;
	/// <summary>
	/// Starts at GManager.instance.Gts, gains 1 per GOOD and 2 per PERFECT hit and is clamped to
	/// 100. At 100, the next Attack triples its damage and resets this to 0.
	/// </summary>
	private float fever;
	private string anime;
	/// <summary>
	/// Alternates between 0 and 1 so the punch of the combo counter goes up and down in turn.
	/// </summary>
	private int comboAni;
	/// <summary>
	/// The total note count issued so far: set from ComboCnt in gameStart2 and increased by
	/// ComboCnt at the start of each later turn. wait compares Combo with it to pick a banner.
	/// </summary>
	private float comboMAX;
	/// <summary>
	/// 0 for a normal hit, 1 for a critical and 2 for a fever attack; set in Attack and read by
	/// ViewDamage2 to prefix the number.
	/// </summary>
	private int criHan;
	/// <summary>
	/// 0 by default, or 4, 5 or 6 when Start sees enemyNo 2 or 8, 10 or 11, or 9; these values
	/// switch the intro, voices and win handling to the rows 4 to 6 objects and clips.
	/// </summary>
	private int eneCha;
	/// <summary>
	/// 1 after youWin and -1 after youLose; read when Submit is pressed in "keymati" to choose the
	/// next scene.
	/// </summary>
	private int kati;
	private Slider HPslider;
	private Slider HPsliderE;
	private Slider SPslider;

	// Use this for initialization
	void Start()
	{

		// Turn count is 3, plus 1 if MaxHp is at least 100 and plus 1 if Gts is at least 30. For
		// example MaxHp 120 and Gts 10 give 4 turns, and turn5 is hidden further down.
		GManager.instance.turn = 3;
		if (GManager.instance.MaxHp >= 100)
		{
			GManager.instance.turn += 1;
		}
		if (GManager.instance.Gts >= 30)
		{
			GManager.instance.turn += 1;
		}
		fever = GManager.instance.Gts;
		// The "stop" state makes Update return at once, so no input is read until gameStart2 sets
		// "start".
		GManager.instance.Combo = 0;
		GManager.instance.gameState = "stop";
		audioSource = gameObject.GetComponent<AudioSource>();
		tougizyo = GameObject.Find("tougizyo");
        
        // GameObject.Find returns only active objects, so every lookup has to run before the
        // SetActive(false) calls below; looking up after deactivating would return null.
        battleCha5 = GameObject.Find("battleCha5");
        battleCha6 = GameObject.Find("battleCha6");
        battleCha7 = GameObject.Find("battleCha7");
		battleCha8 = GameObject.Find("battleCha8");
		battleCha9 = GameObject.Find("battleCha9");
		battleCha10 = GameObject.Find("battleCha10");
		battleCha11 = GameObject.Find("battleCha11");
		battleCha12 = GameObject.Find("battleCha12");
		battleCha13 = GameObject.Find("battleCha13");
		battleCha14 = GameObject.Find("battleCha14");
		battleCha15 = GameObject.Find("battleCha15");




        btCha1 = GameObject.Find("btCha1");
		btCha12 = GameObject.Find("btCha1-2");
		btCha13 = GameObject.Find("battleCha1");
		btCha14 = GameObject.Find("btCha1-4");
		btCha15 = GameObject.Find("btCha1-5");
		btCha16 = GameObject.Find("btCha1-6");
		btCha2 = GameObject.Find("btCha2");
		btCha22 = GameObject.Find("btCha2-2");
		btCha23 = GameObject.Find("battleCha2");
		btCha24 = GameObject.Find("btCha2-4");
		btCha25 = GameObject.Find("btCha2-5");
		btCha26 = GameObject.Find("btCha2-6");
		btCha3 = GameObject.Find("btCha3");
		btCha32 = GameObject.Find("btCha3-2");
		btCha33 = GameObject.Find("battleCha3");
		btCha34 = GameObject.Find("btCha3-4");
		btCha35 = GameObject.Find("btCha3-5");
		btCha36 = GameObject.Find("btCha3-6");
		btCha4 = GameObject.Find("btCha4-1");
		btCha42 = GameObject.Find("btCha4-2");
		btCha46 = GameObject.Find("btCha4-6");
		btCha5 = GameObject.Find("btCha5-1");
		btCha52 = GameObject.Find("btCha5-2");
		btCha56 = GameObject.Find("btCha5-6");
		btCha6 = GameObject.Find("btCha6-1");
		btCha62 = GameObject.Find("btCha6-2");
		btCha66 = GameObject.Find("btCha6-6");

		// Hides every cut-in and end pose; the coroutines show them again when needed.
		btCha12.gameObject.SetActive(false);
		btCha14.gameObject.SetActive(false);
		btCha15.gameObject.SetActive(false);
		btCha16.gameObject.SetActive(false);
		btCha22.gameObject.SetActive(false);
		btCha24.gameObject.SetActive(false);
		btCha25.gameObject.SetActive(false);
		btCha26.gameObject.SetActive(false);
		btCha32.gameObject.SetActive(false);
		btCha34.gameObject.SetActive(false);
		btCha35.gameObject.SetActive(false);
		btCha36.gameObject.SetActive(false);

		btCha46.gameObject.SetActive(false);
		btCha56.gameObject.SetActive(false);
		btCha66.gameObject.SetActive(false);
        
        
		battleCha5.gameObject.SetActive(false);
		battleCha6.gameObject.SetActive(false);
		battleCha7.gameObject.SetActive(false);
		battleCha8.gameObject.SetActive(false);
		battleCha9.gameObject.SetActive(false);
		battleCha10.gameObject.SetActive(false);
		battleCha11.gameObject.SetActive(false);
		battleCha12.gameObject.SetActive(false);
		battleCha13.gameObject.SetActive(false);
		battleCha14.gameObject.SetActive(false);
		battleCha15.gameObject.SetActive(false);
        
		// For enemyNo 0 to 13 one enemy sprite is shown; another value shows none. Three enemy
		// groups also set eneCha and hide part of rows 4 to 6, and each leaves a different row 4
		// to 6 object visible: btCha4 for 2 or 8, btCha6 for 9 and btCha5 for 10 or 11.
		eneCha = 0;
		if (GManager.instance.enemyNo == 0)
		{
			battleCha7.gameObject.SetActive(true);
		}
		if (GManager.instance.enemyNo == 1 || GManager.instance.enemyNo == 3)
		{
			battleCha5.gameObject.SetActive(true);
		}
		if (GManager.instance.enemyNo == 2 || GManager.instance.enemyNo == 8)
		{
			battleCha11.gameObject.SetActive(true);
			eneCha = 4;
			btCha42.gameObject.SetActive(false);
			btCha5.gameObject.SetActive(false);
			btCha52.gameObject.SetActive(false);
			btCha6.gameObject.SetActive(false);
			btCha62.gameObject.SetActive(false);
		}
		if (GManager.instance.enemyNo == 4)
		{
			battleCha9.gameObject.SetActive(true);
		}
		if (GManager.instance.enemyNo == 5)
		{
			battleCha10.gameObject.SetActive(true);
		}
		if (GManager.instance.enemyNo == 6)
		{
			battleCha6.gameObject.SetActive(true);
		}
		if (GManager.instance.enemyNo == 7)
		{
			battleCha8.gameObject.SetActive(true);
		}
		if (GManager.instance.enemyNo == 9)
		{
			battleCha13.gameObject.SetActive(true);
			eneCha = 6;
			btCha4.gameObject.SetActive(false);
			btCha42.gameObject.SetActive(false);
			btCha5.gameObject.SetActive(false);
			btCha52.gameObject.SetActive(false);
			btCha62.gameObject.SetActive(false);
		}
		if (GManager.instance.enemyNo == 10 || GManager.instance.enemyNo == 11)
		{
			battleCha12.gameObject.SetActive(true);
			eneCha = 5;
			btCha4.gameObject.SetActive(false);
			btCha42.gameObject.SetActive(false);
			btCha52.gameObject.SetActive(false);
			btCha6.gameObject.SetActive(false);
			btCha62.gameObject.SetActive(false);
		}
		if (GManager.instance.enemyNo == 12)
		{
			battleCha14.gameObject.SetActive(true);
		}
		if (GManager.instance.enemyNo == 13)
		{
			battleCha15.gameObject.SetActive(true);
		}


		// With eneCha 0, rows 4 to 6 are hidden and only the intro and battle objects of the
		// chosen character stay, any chaID other than 1 or 2 counting as 3. Otherwise all row 1 to
		// 3 objects are hidden and only the chosen battle object is shown again.
		if (eneCha == 0)
		{
			btCha4.gameObject.SetActive(false);
			btCha42.gameObject.SetActive(false);
			btCha5.gameObject.SetActive(false);
			btCha52.gameObject.SetActive(false);
			btCha6.gameObject.SetActive(false);
			btCha62.gameObject.SetActive(false);
			if (GManager.instance.chaID == 1)
			{
				btCha2.gameObject.SetActive(false);
				btCha3.gameObject.SetActive(false);
				btCha23.gameObject.SetActive(false);
				btCha33.gameObject.SetActive(false);
			}
			else if (GManager.instance.chaID == 2)
			{
				btCha1.gameObject.SetActive(false);
				btCha3.gameObject.SetActive(false);
				btCha13.gameObject.SetActive(false);
				btCha33.gameObject.SetActive(false);
			}
			else
			{
				btCha1.gameObject.SetActive(false);
				btCha2.gameObject.SetActive(false);
				btCha13.gameObject.SetActive(false);
				btCha23.gameObject.SetActive(false);
			}

		}
		else
		{
			btCha1.gameObject.SetActive(false);
			btCha2.gameObject.SetActive(false);
			btCha3.gameObject.SetActive(false);
			btCha13.gameObject.SetActive(false);
			btCha23.gameObject.SetActive(false);
			btCha33.gameObject.SetActive(false);
			if (GManager.instance.chaID == 1)
			{
				btCha13.gameObject.SetActive(true);
			}
			else if (GManager.instance.chaID == 2)
			{
				btCha23.gameObject.SetActive(true);
			}
			else
			{
				btCha33.gameObject.SetActive(true);
			}

		}

		insBlue = GameObject.Find("insBlue");
		insPink = GameObject.Find("insPink");
		insYelow = GameObject.Find("insYelow");
		destroyArea = GameObject.Find("destroyArea");
		turn = GameObject.Find("turn");
		turnCom = turn.GetComponent<Image>();
		turn2 = GameObject.Find("turn2");
		turn2Com = turn2.GetComponent<Image>();
		turn3 = GameObject.Find("turn3");
		turn3Com = turn3.GetComponent<Image>();
		turn4 = GameObject.Find("turn4");
		turn4Com = turn4.GetComponent<Image>();
		turn5 = GameObject.Find("turn5");
		turn5Com = turn5.GetComponent<Image>();
		// turn can only be 3, 4 or 5 here, so the indicators beyond the turn count are hidden.
		if (GManager.instance.turn == 3)
		{
			turn4.gameObject.SetActive(false);
			turn5.gameObject.SetActive(false);
		}
		if (GManager.instance.turn == 4)
		{
			turn5.gameObject.SetActive(false);
		}
		face = GameObject.Find("face");
		faceCom = face.GetComponent<Image>();
		faceE = GameObject.Find("faceE");
		faceECom = faceE.GetComponent<Image>();
		mozi = GameObject.Find("mozi");
		moziCom = mozi.GetComponent<Image>();
		Combo = GameObject.Find("Combo");
		ComboCom = Combo.GetComponent<Text>();
		Combo2 = GameObject.Find("Combo2");
		Combo2Com = Combo2.GetComponent<Text>();
		money = GameObject.Find("money");
		moneyCom = money.GetComponent<Text>();

		HPslider = GameObject.Find("HpSlider").GetComponent<Slider>();
		HPsliderE = GameObject.Find("HpSliderE").GetComponent<Slider>();
		SPslider = GameObject.Find("SpSlider").GetComponent<Slider>();
        


        // The background animation state name is "battleBg" followed by
        // GManager.instance.BattleBg.
        tougizyo.GetComponent<Animator>().Play("battleBg" + GManager.instance.BattleBg);

		// Chooses the music and sets BgmTmp and bpm for each enemy group. An enemyNo without a
		// case leaves the music and both values unchanged.
		switch (GManager.instance.enemyNo)
		{
			case 0:
				SoundManager.soundManager.PlayBgm(BGMType.battle1);
				GManager.instance.BgmTmp = 3.5f;
				GManager.instance.bpm = 0.15f;
				break;
			case 1:
			case 3:
				SoundManager.soundManager.PlayBgm(BGMType.battle2);
				GManager.instance.BgmTmp = 1.5f;
				GManager.instance.bpm = 0.1f;
				break;
			case 2:
			case 8:
				SoundManager.soundManager.PlayBgm(BGMType.battleNyami);
				GManager.instance.BgmTmp = 3.5f;
				GManager.instance.bpm = 0.16f;
				break;
			case 4:
				SoundManager.soundManager.PlayBgm(BGMType.battle3);
				GManager.instance.BgmTmp = 2;
				GManager.instance.bpm = 0.12f;
				break;
			case 5:
				SoundManager.soundManager.PlayBgm(BGMType.battle6);
				GManager.instance.BgmTmp = 2;
				GManager.instance.bpm = 0.13f;
				break;
			case 6:
				SoundManager.soundManager.PlayBgm(BGMType.battle5);
				GManager.instance.BgmTmp = 3.5f;
				GManager.instance.bpm = 0.17f;
				break;
			case 7:
				SoundManager.soundManager.PlayBgm(BGMType.battle4);
				GManager.instance.BgmTmp = 3.5f;
				GManager.instance.bpm = 0.15f;
				break;
			case 9:
				SoundManager.soundManager.PlayBgm(BGMType.battleAru);
				GManager.instance.BgmTmp = 3.9f;
				GManager.instance.bpm = 0.19f;
				break;
			case 10:
			case 11:
				SoundManager.soundManager.PlayBgm(BGMType.battleRuru);
				GManager.instance.BgmTmp = 3.7f;
				GManager.instance.bpm = 0.17f;
				break;
			case 12:
				SoundManager.soundManager.PlayBgm(BGMType.battle10);
				GManager.instance.BgmTmp = 3.5f;
				GManager.instance.bpm = 0.17f;
				break;
			case 13:
				SoundManager.soundManager.PlayBgm(BGMType.battle11);
				GManager.instance.BgmTmp = 3.5f;
				GManager.instance.bpm = 0.17f;
				break;
		}
		// A Texture2D named "face" plus chaID must exist in Resources; if the load returns null,
		// reading texture.width throws.
		Texture2D texture = Resources.Load("face" + GManager.instance.chaID) as Texture2D; // 任意の画像を読み込む
		faceCom.sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), Vector2.zero); // UnityEngine.UI.Image型のimageに適用する

		// Column 5 of listEnemy2 gives the number of the enemy's portrait texture.
		Texture2D texture2 = Resources.Load("face" + GManager.instance.listEnemy2[GManager.instance.enemyNo, 5]) as Texture2D; // 任意の画像を読み込む
		faceECom.sprite = Sprite.Create(texture2, new Rect(0f, 0f, texture2.width, texture2.height), Vector2.zero); // UnityEngine.UI.Image型のimageに適用する

		//難易度
		if (GManager.instance.rank > 3)
		{
			// Column 0 of listEnemy2 is the base HP, scaled by rank. With a base of 100, rank 4
			// gives 100 × 5.5 = 550, rank 3 gives 100 × 4 = 400, rank 2 gives 200, rank 1 gives
			// 100 and rank 0 gives the base of 100.
			enemyHp = GManager.instance.listEnemy2[GManager.instance.enemyNo, 0] * (GManager.instance.rank + 1.5f);
		}
		else if (GManager.instance.rank > 2)
		{
			enemyHp = GManager.instance.listEnemy2[GManager.instance.enemyNo, 0] * (GManager.instance.rank + 1f);
		}
		else if (GManager.instance.rank == 0)
		{
			enemyHp = GManager.instance.listEnemy2[GManager.instance.enemyNo, 0];
		}
		else
		{
			enemyHp = GManager.instance.listEnemy2[GManager.instance.enemyNo, 0] * GManager.instance.rank;
		}

		// The player starts every battle at full HP, and both sliders are scaled to these
		// maximums.
		GManager.instance.NowHp = GManager.instance.MaxHp;
		HPslider.maxValue = GManager.instance.MaxHp;
		SPslider.maxValue = 100;
		HPslider.value = GManager.instance.NowHp;
		SPslider.value = fever;
		HPsliderE.maxValue = enemyHp;
		HPsliderE.value = enemyHp;
		// The coroutine is started by name, so renaming gameStart needs this string changed too.
		StartCoroutine("gameStart");
	}

	// Update is called once per frame
	void Update()
	{
		// "stop" blocks all input and the end-of-turn checks; "attack" and "kati" also fall
		// through the branches below without doing anything.
		if (GManager.instance.gameState == "stop")
		{
			return;
		}
		// Shown once: a bat1 value of 1 pauses the battle and sends the "sousa" message, and
		// setting it to 2 keeps this from firing again. talkEnd sets the state back to "start".
		if (GManager.instance.bat1 == 1)
		{
			GManager.instance.gameState = "stop";
			flowchart.SendFungusMessage("sousa" + GManager.instance.Lan);
			GManager.instance.bat1 = 2;
		}

		if (GManager.instance.gameState == "start")
		{
			// A key press sets its lane flag, and the flags are cleared only once no key is held.
			// A press that meets no note stays pending while any key is down.
			if (Input.anyKey)
			{
				if (Input.GetKeyDown(KeyCode.RightArrow))
				{
                    hanteiR = 1;
                    audioSource.PlayOneShot(attack);
				}
				if (Input.GetKeyDown(KeyCode.LeftArrow))
				{
				    hanteiL = 1;
                    audioSource.PlayOneShot(attack);
				}
				if (Input.GetKeyDown(KeyCode.UpArrow))
				{
				    hanteiC = 1;
                    audioSource.PlayOneShot(attack2);
				}
			}
			else
			{
                hanteiR = 0;
                hanteiL = 0;
                hanteiC = 0;
			}



			// When the note count for the turn runs out, the turn ends, unless HP has run out in
			// the same frame and the loss below takes over. Switching to "attack" at once stops
			// this branch from firing again on the next frame. wait takes about 2.3 s in total, so
			// its display is finished before Attack runs at 2.5 s.
			if (GManager.instance.ComboCnt <= 0 && GManager.instance.NowHp >= 0)
			{
				// The sePlay value stored here depends on whether this turn ends in a fever
				// attack.
				if (fever >= 100)
				{
					GManager.instance.sePlay = 99;
				}
				else
				{
					GManager.instance.sePlay = 1;
				}
				GManager.instance.gameState = "attack";
				StartCoroutine("wait");
				Invoke("Attack", 2.5f);
			}
			// NowHp has to go below 0 for a loss; at exactly 0 the turn ends normally. youLose
			// sets "stop" at once, so the coroutine starts only once.
			if (GManager.instance.NowHp < 0)
			{
				StartCoroutine("youLose");
			}
		}
		if (GManager.instance.gameState == "keymati")
		{
			// Pressing Submit sets nextDay and loads a scene. The flags nyami, ruru and arute are
			// checked first, in that order; a value of 4 becomes 5 on a win or 6 on a loss and
			// leads to the Event scene.
			if (Input.GetButtonDown("Submit"))
			{
				GManager.instance.nextDay = 1;
				if (GManager.instance.nyami == 4)
				{
					if (kati == 1)
					{
						GManager.instance.nyami = 5;
					}
					else
					{
						GManager.instance.nyami = 6;
					}
					GManager.instance.nextScene = "Event" + GManager.instance.Lan;
					SceneManager.LoadScene(GManager.instance.nextScene);
				}
				else if (GManager.instance.ruru == 4)
				{
					if (kati == 1)
					{
						GManager.instance.ruru = 5;
					}
					else
					{
						GManager.instance.ruru = 6;
					}
					GManager.instance.nextScene = "Event" + GManager.instance.Lan;
					SceneManager.LoadScene(GManager.instance.nextScene);
				}
				else if (GManager.instance.arute == 4)
				{
					if (kati == 1)
					{
						GManager.instance.arute = 5;
					}
					else
					{
						GManager.instance.arute = 6;
					}
					GManager.instance.nextScene = "Event" + GManager.instance.Lan;
					SceneManager.LoadScene(GManager.instance.nextScene);
				}
				else
				{
					// Some rank and enemyNo pairs lead to the Event scene, and some of them also
					// set a flag to 2 on a win or 1 on a loss. For example rank 1, enemyNo 2 and a
					// loss set nyami to 1 and load "Event" plus Lan.
					if (kati == 1 && GManager.instance.rank == 0 && GManager.instance.enemyNo == 5)
					{
						GManager.instance.nextScene = "Event" + GManager.instance.Lan;
						SceneManager.LoadScene(GManager.instance.nextScene);
					}
					else if (kati == 1 && GManager.instance.rank == 1 && GManager.instance.enemyNo == 2)
					{
						GManager.instance.nyami = 2;
						GManager.instance.nextScene = "Event" + GManager.instance.Lan;
						SceneManager.LoadScene(GManager.instance.nextScene);
					}
					else if (kati == -1 && GManager.instance.rank == 1 && GManager.instance.enemyNo == 2)
					{
						GManager.instance.nyami = 1;
						GManager.instance.nextScene = "Event" + GManager.instance.Lan;
						SceneManager.LoadScene(GManager.instance.nextScene);
					}
					else if (kati == 1 && GManager.instance.rank == 2 && GManager.instance.enemyNo == 7)
					{
						GManager.instance.nextScene = "Event" + GManager.instance.Lan;
						SceneManager.LoadScene(GManager.instance.nextScene);
					}
					else if (kati == 1 && GManager.instance.rank == 3 && GManager.instance.enemyNo == 10)
					{
						GManager.instance.ruru = 2;
						GManager.instance.nextScene = "Event" + GManager.instance.Lan;
						SceneManager.LoadScene(GManager.instance.nextScene);
					}
					else if (kati == -1 && GManager.instance.rank == 3 && GManager.instance.enemyNo == 10)
					{
						GManager.instance.ruru = 1;
						GManager.instance.nextScene = "Event" + GManager.instance.Lan;
						SceneManager.LoadScene(GManager.instance.nextScene);
					}
					else if (kati == 1 && GManager.instance.rank == 4 && GManager.instance.enemyNo == 6)
					{
						GManager.instance.nextScene = "Event" + GManager.instance.Lan;
						SceneManager.LoadScene(GManager.instance.nextScene);
					}
					else if (kati == 1 && GManager.instance.rank == 5 && GManager.instance.enemyNo == 9)
					{
						GManager.instance.arute = 2;
						GManager.instance.nextScene = "Event" + GManager.instance.Lan;
						SceneManager.LoadScene(GManager.instance.nextScene);
					}
					else if (kati == -1 && GManager.instance.rank == 5 && GManager.instance.enemyNo == 9)
					{
						GManager.instance.arute = 1;
						GManager.instance.nextScene = "Event" + GManager.instance.Lan;
						SceneManager.LoadScene(GManager.instance.nextScene);
					}
					else
					{
						// Every other case loads the "Loading" scene with nextScene set to
						// "myRoom".
						GManager.instance.nextScene = "myRoom";
						SceneManager.LoadScene("Loading");
					}
				}
			}
		}
	}
	/// <summary>
	/// Runs on each physics step and keeps the combo texts blank for as long as Combo is 0.
	/// </summary>
	void FixedUpdate()
	{
		if (GManager.instance.Combo == 0)
		{
			ComboCom.text = "";
			Combo2Com.text = "";
		}
	}
	/// <summary>
	/// Spawns a popup at PosObj plus AdjPos, GOOD for rating 1 and PERFECT for rating 2; any other
	/// rating keeps the prefab's own text. It also plays the "-1" state on the player's battle
	/// object and on the enemy sprite, whose state name comes from column 1 of listEnemy.
	/// </summary>
	void ViewDamage(int rating)
	{
		GameObject createdDamageObj = Instantiate(DamageObj, ParentObj.transform);// ダメージオブジェクト生成
		if (rating == 1)
		{
			createdDamageObj.GetComponent<Text>().text = "<color=#ffa500>GOOD</color>";
		}
		else if (rating == 2)
		{
			createdDamageObj.GetComponent<Text>().text = "<color=#ff1493>PERFECT</color>";
		}
		// Camera.main turns the world point into screen pixels, and the result is written straight
		// to the popup's position.
		createdDamageObj.transform.position = RectTransformUtility.WorldToScreenPoint(Camera.main, PosObj.transform.position + AdjPos);// 位置調整

		if (GManager.instance.chaID == 1)
		{
			btCha13.GetComponent<Animator>().Play("battle1-1");
		}
		else if (GManager.instance.chaID == 2)
		{
			btCha23.GetComponent<Animator>().Play("battle2-1");
		}
		else
		{
			btCha33.GetComponent<Animator>().Play("battle3-1");
		}

		// The enemy's animation states are named from column 1 of listEnemy plus a suffix: "-1"
		// here and "-2" in Attack.
		string AnimStr = GManager.instance.listEnemy[GManager.instance.enemyNo, 1] + "-1";
		if (GManager.instance.enemyNo == 0)
		{

			battleCha7.GetComponent<Animator>().Play(AnimStr);
		}
		if (GManager.instance.enemyNo == 1 || GManager.instance.enemyNo == 3)
		{
			battleCha5.GetComponent<Animator>().Play(AnimStr);
		}
		if (GManager.instance.enemyNo == 2 || GManager.instance.enemyNo == 8)
		{
			battleCha11.GetComponent<Animator>().Play(AnimStr);
		}
		if (GManager.instance.enemyNo == 4)
		{
			battleCha9.GetComponent<Animator>().Play(AnimStr);
		}
		if (GManager.instance.enemyNo == 5)
		{
			battleCha10.GetComponent<Animator>().Play(AnimStr);
		}
		if (GManager.instance.enemyNo == 6)
		{
			battleCha6.GetComponent<Animator>().Play(AnimStr);
		}
		if (GManager.instance.enemyNo == 7)
		{
			battleCha8.GetComponent<Animator>().Play(AnimStr);
		}
		if (GManager.instance.enemyNo == 9)
		{
			battleCha13.GetComponent<Animator>().Play(AnimStr);
		}
		if (GManager.instance.enemyNo == 10 || GManager.instance.enemyNo == 11)
		{
			battleCha12.GetComponent<Animator>().Play(AnimStr);
		}
		if (GManager.instance.enemyNo == 12)
		{
			battleCha14.GetComponent<Animator>().Play(AnimStr);
		}
		if (GManager.instance.enemyNo == 13)
		{
			battleCha15.GetComponent<Animator>().Play(AnimStr);
		}

	}

	/// <summary>
	/// Spawns the damage number above the active enemy sprite: "CRITICAL!!" on a new line before it
	/// when criHan is 1, "FEVER!!" when it is 2, and a tinted number alone otherwise. For an
	/// enemyNo outside 0 to 13 the popup keeps its prefab position.
	/// </summary>
	void ViewDamage2(int _damage)
	{
		GameObject createdDamageObj = Instantiate(DamageObj, ParentObj.transform);// ダメージオブジェクト生成
		if (criHan == 1)
		{
			createdDamageObj.GetComponent<Text>().text = "CRITICAL!!\n<color=#ff6347>" + _damage.ToString() + "</color>";
		}
		else if (criHan == 2)
		{
			createdDamageObj.GetComponent<Text>().text = "FEVER!!\n" + _damage.ToString();
		}
		else
		{
			createdDamageObj.GetComponent<Text>().text = "<color=#ff6347>" + _damage.ToString() + "</color>";
		}

		if (GManager.instance.enemyNo == 0)
		{
			createdDamageObj.transform.position = RectTransformUtility.WorldToScreenPoint(Camera.main, battleCha7.transform.position + AdjPos);// 位置調整
		}
		if (GManager.instance.enemyNo == 1 || GManager.instance.enemyNo == 3)
		{
			createdDamageObj.transform.position = RectTransformUtility.WorldToScreenPoint(Camera.main, battleCha5.transform.position + AdjPos);// 位置調整
		}
		if (GManager.instance.enemyNo == 2 || GManager.instance.enemyNo == 8)
		{
			createdDamageObj.transform.position = RectTransformUtility.WorldToScreenPoint(Camera.main, battleCha11.transform.position + AdjPos);// 位置調整
		}
		if (GManager.instance.enemyNo == 4)
		{
			createdDamageObj.transform.position = RectTransformUtility.WorldToScreenPoint(Camera.main, battleCha9.transform.position + AdjPos);// 位置調整
		}
		if (GManager.instance.enemyNo == 5)
		{
			createdDamageObj.transform.position = RectTransformUtility.WorldToScreenPoint(Camera.main, battleCha10.transform.position + AdjPos);// 位置調整
		}
		if (GManager.instance.enemyNo == 6)
		{
			createdDamageObj.transform.position = RectTransformUtility.WorldToScreenPoint(Camera.main, battleCha6.transform.position + AdjPos);// 位置調整
		}
		if (GManager.instance.enemyNo == 7)
		{
			createdDamageObj.transform.position = RectTransformUtility.WorldToScreenPoint(Camera.main, battleCha8.transform.position + AdjPos);// 位置調整
		}
		if (GManager.instance.enemyNo == 9)
		{
			createdDamageObj.transform.position = RectTransformUtility.WorldToScreenPoint(Camera.main, battleCha13.transform.position + AdjPos);// 位置調整
		}
		if (GManager.instance.enemyNo == 10 || GManager.instance.enemyNo == 11)
		{
			createdDamageObj.transform.position = RectTransformUtility.WorldToScreenPoint(Camera.main, battleCha12.transform.position + AdjPos);// 位置調整
		}
		if (GManager.instance.enemyNo == 12)
		{
			createdDamageObj.transform.position = RectTransformUtility.WorldToScreenPoint(Camera.main, battleCha14.transform.position + AdjPos);// 位置調整
		}
		if (GManager.instance.enemyNo == 13)
		{
			createdDamageObj.transform.position = RectTransformUtility.WorldToScreenPoint(Camera.main, battleCha15.transform.position + AdjPos);// 位置調整
		}
	}
	/// <summary>
	/// Shows the healed amount and a heart effect at the fixed world point (-3.3, -1.5) near the
	/// player.
	/// </summary>
	void ViewDamage3(int heal)
	{

		GameObject createdDamageObj = Instantiate(DamageObj, ParentObj.transform);// ダメージオブジェクト生成
		createdDamageObj.GetComponent<Text>().text = "<color=#1aff66>" + heal.ToString() + "</color>";
		createdDamageObj.transform.position = RectTransformUtility.WorldToScreenPoint(Camera.main, new Vector3(-3.3f, -1.5f));// 位置調整
		Instantiate(FxHart, new Vector2(-3.3f, -1.5f), transform.rotation);
	}

	/// <summary>
	/// Plays the opening effects and voice. Random.Range(1, 3) returns 1 or 2, which picks one of
	/// the two start lines. For eneCha 0 the chaID 2 and 3 voices play at once and the chaID 1
	/// voice plays after the one-second wait. After that wait the intro pose is hidden and
	/// gameStart2 follows.
	/// </summary>
	IEnumerator gameStart()
	{
		Instantiate(FxHart, new Vector2(1f, 2f), transform.rotation);
		Instantiate(FxHart, new Vector2(-2.5f, -3f), transform.rotation);
		Instantiate(FxHart, new Vector2(3f, 3f), transform.rotation);
		int rnd = Random.Range(1, 3);
		if (eneCha == 4)
		{
			audioSource.PlayOneShot(V4start);
		}
		else if (eneCha == 5)
		{
			audioSource.PlayOneShot(V5start);
		}
		else if (eneCha == 6)
		{
			audioSource.PlayOneShot(V6start);
		}
		else if (eneCha == 0)
		{
			if (GManager.instance.chaID == 2)
			{
				if (rnd == 1)
				{
					audioSource.PlayOneShot(V2start1);
				}
				else
				{
					audioSource.PlayOneShot(V2start2);
				}
			}
			else if (GManager.instance.chaID == 3)
			{
				if (rnd == 1)
				{
					audioSource.PlayOneShot(V3start1);
				}
				else
				{
					audioSource.PlayOneShot(V3start2);
				}
			}
		}
		yield return new WaitForSeconds(1f);
		if (eneCha == 0)
		{
			if (GManager.instance.chaID == 1)
			{

				if (rnd == 1)
				{
					audioSource.PlayOneShot(V1start1);
				}
				else
				{
					audioSource.PlayOneShot(V1start2);
				}
				btCha1.gameObject.SetActive(false);
			}
			else if (GManager.instance.chaID == 2)
			{
				btCha2.gameObject.SetActive(false);
			}
			else if (GManager.instance.chaID == 3)
			{
				btCha3.gameObject.SetActive(false);
			}
		}
		else if (eneCha == 4)
		{
			btCha4.gameObject.SetActive(false);
		}
		else if (eneCha == 5)
		{
			btCha5.gameObject.SetActive(false);
		}
		else if (eneCha == 6)
		{
			btCha6.gameObject.SetActive(false);
		}
		StartCoroutine("gameStart2");
	}
	/// <summary>
	/// Shows the cut-in of the active row and the "start" banner for 1.2 s, then hides all six
	/// cut-ins, clears the banner and opens input. comboMAX takes ComboCnt here, so ComboCnt must
	/// already hold the first turn's note count.
	/// </summary>
	IEnumerator gameStart2()
	{
		if (eneCha == 0)
		{
			if (GManager.instance.chaID == 1)
			{
				btCha12.gameObject.SetActive(true);
				btCha12.GetComponent<Animator>().Play("btcha1-22");
			}
			else if (GManager.instance.chaID == 2)
			{
				btCha22.gameObject.SetActive(true);
				btCha22.GetComponent<Animator>().Play("btcha2-22");
			}
			else
			{
				btCha32.gameObject.SetActive(true);
				btCha32.GetComponent<Animator>().Play("btcha3-22");
			}
		}
		else if (eneCha == 4)
		{
			btCha42.gameObject.SetActive(true);
		}
		else if (eneCha == 5)
		{
			btCha52.gameObject.SetActive(true);
		}
		else if (eneCha == 6)
		{
			btCha62.gameObject.SetActive(true);
		}

		Texture2D texture = Resources.Load("start") as Texture2D; // 任意の画像を読み込む
		moziCom.sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), Vector2.zero); // UnityEngine.UI.Image型のimageに適用する
		mozi.transform.DOShakeScale(0.5f, 5f, 10, 90, true);
		yield return new WaitForSeconds(1.2f);
		btCha12.gameObject.SetActive(false);
		btCha22.gameObject.SetActive(false);
		btCha32.gameObject.SetActive(false);

		btCha42.gameObject.SetActive(false);
		btCha52.gameObject.SetActive(false);
		btCha62.gameObject.SetActive(false);
		// empty1 is loaded in place of the banner to clear it.
		texture = Resources.Load("empty1") as Texture2D;
		moziCom.sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), Vector2.zero); // UnityEngine.UI.Image型のimageに適用する
		GManager.instance.gameState = "start";
		comboMAX = GManager.instance.ComboCnt;
	}
	/// <summary>
	/// Invoked 2.5 s after a turn ends. It plays the attack voice and animation, works out damage,
	/// applies it, and then wins, loses on turns or starts the next turn.
	/// </summary>
	void Attack()
	{
		int rnd = Random.Range(1, 3);
		if (GManager.instance.chaID == 1)
		{
			if (rnd == 1)
			{
				audioSource.PlayOneShot(V1attack1);
			}
			else
			{
				audioSource.PlayOneShot(V1attack2);
			}
			btCha13.GetComponent<Animator>().Play("battle1-2");
		}
		else if (GManager.instance.chaID == 2)
		{
			if (rnd == 1)
			{
				audioSource.PlayOneShot(V2attack1);
			}
			else
			{
				audioSource.PlayOneShot(V2attack2);
			}
			btCha23.GetComponent<Animator>().Play("battle2-2");
		}
		else
		{
			if (rnd == 1)
			{
				audioSource.PlayOneShot(V3attack1);
			}
			else
			{
				audioSource.PlayOneShot(V3attack2);
			}
			btCha33.GetComponent<Animator>().Play("battle3-2");
		}
		Instantiate(FxHit, new Vector2(5f, 1f), transform.rotation);
		// The enemy takes its "-2" state and is shaken by a half-unit punch for 0.5 s.
		string AnimStr = GManager.instance.listEnemy[GManager.instance.enemyNo, 1] + "-2";
		if (GManager.instance.enemyNo == 0)
		{
			battleCha7.transform.DOPunchPosition(new Vector3(0.5f, 0.5f, 0), 0.5f, 10, 1f);
			battleCha7.GetComponent<Animator>().Play(AnimStr);
		}
		if (GManager.instance.enemyNo == 1 || GManager.instance.enemyNo == 3)
		{
			battleCha5.transform.DOPunchPosition(new Vector3(0.5f, 0.5f, 0), 0.5f, 10, 1f);
			battleCha5.GetComponent<Animator>().Play(AnimStr);
		}
		if (GManager.instance.enemyNo == 2 || GManager.instance.enemyNo == 8)
		{
			battleCha11.transform.DOPunchPosition(new Vector3(0.5f, 0.5f, 0), 0.5f, 10, 1f);
			battleCha11.GetComponent<Animator>().Play(AnimStr);
		}
		if (GManager.instance.enemyNo == 4)
		{
			battleCha9.transform.DOPunchPosition(new Vector3(0.5f, 0.5f, 0), 0.5f, 10, 1f);
			battleCha9.GetComponent<Animator>().Play(AnimStr);
		}
		if (GManager.instance.enemyNo == 5)
		{
			battleCha10.transform.DOPunchPosition(new Vector3(0.5f, 0.5f, 0), 0.5f, 10, 1f);
			battleCha10.GetComponent<Animator>().Play(AnimStr);
		}
		if (GManager.instance.enemyNo == 6)
		{
			battleCha6.transform.DOPunchPosition(new Vector3(0.5f, 0.5f, 0), 0.5f, 10, 1f);
			battleCha6.GetComponent<Animator>().Play(AnimStr);
		}
		if (GManager.instance.enemyNo == 7)
		{
			battleCha8.transform.DOPunchPosition(new Vector3(0.5f, 0.5f, 0), 0.5f, 10, 1f);
			battleCha8.GetComponent<Animator>().Play(AnimStr);
		}
		if (GManager.instance.enemyNo == 9)
		{
			battleCha13.transform.DOPunchPosition(new Vector3(0.5f, 0.5f, 0), 0.5f, 10, 1f);
			battleCha13.GetComponent<Animator>().Play(AnimStr);
		}
		if (GManager.instance.enemyNo == 10 || GManager.instance.enemyNo == 11)
		{
			battleCha12.transform.DOPunchPosition(new Vector3(0.5f, 0.5f, 0), 0.5f, 10, 1f);
			battleCha12.GetComponent<Animator>().Play(AnimStr);
		}
		if (GManager.instance.enemyNo == 12)
		{
			battleCha14.transform.DOPunchPosition(new Vector3(0.5f, 0.5f, 0), 0.5f, 10, 1f);
			battleCha14.GetComponent<Animator>().Play(AnimStr);
		}
		if (GManager.instance.enemyNo == 13)
		{
			battleCha15.transform.DOPunchPosition(new Vector3(0.5f, 0.5f, 0), 0.5f, 10, 1f);
			battleCha15.GetComponent<Animator>().Play(AnimStr);
		}
		// Random.Range(1, 6) returns 1 to 5, so each attack adds 1 to 5 points of flat damage.
		rnd = Random.Range(1, 6);
        
		// Damage is Pow × hits / 10 plus the random bonus. For example Pow 30 with 12 hits and a
		// bonus of 3 gives 30 × 12 / 10 + 3 = 39.
		AtkDamage = GManager.instance.Pow * AtkDamage / 10 + rnd;
		// rnd is an integer from 1 to 99. Fever is checked first and triples the damage; otherwise
		// a critical doubles it when Lck is above rnd, so Lck 10 crits on 9 of the 99 values.
		rnd = Random.Range(1, 100);
		criHan = 0;
		if (fever >= 100)
		{
			AtkDamage *= 3;
			criHan = 2;
            fever = 0;
            SPslider.value = fever;
		}
        else if (GManager.instance.Lck > rnd)
        {
            AtkDamage *= 2;
            criHan = 1;
        }
        // The popup shows the damage cut to an int, while enemyHp loses the full float value.
        ViewDamage2((int)AtkDamage);
        enemyHp -= AtkDamage;
        
        HPsliderE.value = enemyHp;
        //会心の音
        if (criHan >= 1)
        {
            audioSource.PlayOneShot(CRITICAL);
        }
        else
        {
            audioSource.PlayOneShot(damage);
        }
       


		if (GManager.instance.chaID == 1)
		{
            btCha13.GetComponent<Animator>().Play("battle1-2");
		}
		else if (GManager.instance.chaID == 2 )
		{
            btCha23.GetComponent<Animator>().Play("battle2-2");
        }
		else
		{
            btCha33.GetComponent<Animator>().Play("battle3-2");
		}
		//ダメージ計算に使用したダメージを初期化
		AtkDamage = 0;
        

		// The enemy sprite slides to (12, -1) over 0.5 s while youWin starts.
		if (enemyHp < 0)
		{
			if (GManager.instance.enemyNo == 0)
			{
                battleCha7.transform.DOMove(new Vector3(12f, -1f, 0f), 0.5f);
			}
			if (GManager.instance.enemyNo == 1 || GManager.instance.enemyNo == 3)
			{
                battleCha5.transform.DOMove(new Vector3(12f, -1f, 0f), 0.5f);
            }
			if (GManager.instance.enemyNo == 2 || GManager.instance.enemyNo == 8)
			{
                battleCha11.transform.DOMove(new Vector3(12f, -1f, 0f), 0.5f);
            }
			if (GManager.instance.enemyNo == 4)
			{
                battleCha9.transform.DOMove(new Vector3(12f, -1f, 0f), 0.5f);
            }
			if (GManager.instance.enemyNo == 5)
			{
                battleCha10.transform.DOMove(new Vector3(12f, -1f, 0f), 0.5f);
            }
			if (GManager.instance.enemyNo == 6)
			{
                battleCha6.transform.DOMove(new Vector3(12f, -1f, 0f), 0.5f);
            }
			if (GManager.instance.enemyNo == 7)
			{
                battleCha8.transform.DOMove(new Vector3(12f, -1f, 0f), 0.5f);
            }
			if (GManager.instance.enemyNo == 9)
			{
                battleCha13.transform.DOMove(new Vector3(12f, -1f, 0f), 0.5f);
            }
			if (GManager.instance.enemyNo == 10 || GManager.instance.enemyNo == 11)
			{
                battleCha12.transform.DOMove(new Vector3(12f, -1f, 0f), 0.5f);
            }
			if (GManager.instance.enemyNo == 12)
			{
                battleCha14.transform.DOMove(new Vector3(12f, -1f, 0f), 0.5f);
            }
			if (GManager.instance.enemyNo == 13)
			{
                battleCha15.transform.DOMove(new Vector3(12f, -1f, 0f), 0.5f);
            }
            StartCoroutine("youWin");
		}
		else
		{
			// Counts down the turns and marks the indicator at index turn + 1 with the turn0
			// texture. For example with 5 turns the first attack leaves turn at 4 and marks turn5;
			// a turn of 0 marks the first indicator and ends the battle in youLose.
			GManager.instance.turn--;
			Texture2D texture = Resources.Load("turn0") as Texture2D;
			if (GManager.instance.turn == 0)
			{
				turnCom.sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), Vector2.zero); 
            }
			if (GManager.instance.turn == 1)
			{
				turn2Com.sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), Vector2.zero); 
            }
			if (GManager.instance.turn == 2)
            {
				turn3Com.sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), Vector2.zero); 
            }
			if (GManager.instance.turn == 3)
            {
				turn4Com.sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), Vector2.zero); 
            }
			if (GManager.instance.turn == 4)
            {
				turn5Com.sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), Vector2.zero); 
            }
			if (GManager.instance.turn == 0)
			{
				StartCoroutine("youLose");
			}
			else
			{
            	// SendMessage calls each spawner's Start at once, so ComboCnt is read after those
            	// calls have returned.
            	insBlue.SendMessage("Start");
            	insPink.SendMessage("Start");
            	insYelow.SendMessage("Start");
				comboMAX += GManager.instance.ComboCnt;
				// The cast applies to Lck before the division, so Lck 7 heals 7 / 2 = 3 HP and Lck
				// 1 heals nothing. HP is then capped at MaxHp.
				int rec = (int)GManager.instance.Lck/2;
				if (rec > 0)
				{
					ViewDamage3(rec);
				}
				GManager.instance.NowHp += rec;
				if (GManager.instance.NowHp > GManager.instance.MaxHp)
				{
					GManager.instance.NowHp = GManager.instance.MaxHp;
				}
				HPslider.value = GManager.instance.NowHp;
				// Reopens input for the next turn.
				GManager.instance.gameState = "start";
			}
		}
	}

	/// <summary>
	/// Plays the player's "-3" state, punches the enemy sprite 1 unit along x for 1 s, and then
	/// calls the player's "-1" state.
	/// </summary>
	void AttackDam()
	{
		if (GManager.instance.chaID == 1)
		{
			btCha13.GetComponent<Animator>().Play("battle1-3");
		}
		else if (GManager.instance.chaID == 2)
		{
			btCha23.GetComponent<Animator>().Play("battle2-3");
		}
		else
		{
			btCha33.GetComponent<Animator>().Play("battle3-3");
		}
		if (GManager.instance.enemyNo == 0)
		{
			battleCha7.transform.DOPunchPosition(new Vector3(1, 0, 0), 1f, 10, 1f);
		}
		if (GManager.instance.enemyNo == 1 || GManager.instance.enemyNo == 3)
		{
			battleCha5.transform.DOPunchPosition(new Vector3(1f, 0, 0), 1, 10, 1f);
		}
		if (GManager.instance.enemyNo == 2 || GManager.instance.enemyNo == 8)
		{
			battleCha11.transform.DOPunchPosition(new Vector3(1, 0, 0), 1f, 10, 1f);
		}
		if (GManager.instance.enemyNo == 4)
		{
			battleCha9.transform.DOPunchPosition(new Vector3(1, 0, 0), 1f, 10, 1f);
		}
		if (GManager.instance.enemyNo == 5)
		{
			battleCha10.transform.DOPunchPosition(new Vector3(1, 0, 0), 1f, 10, 1f);
		}
		if (GManager.instance.enemyNo == 6)
		{
			battleCha6.transform.DOPunchPosition(new Vector3(1, 0, 0), 1f, 10, 1f);
		}
		if (GManager.instance.enemyNo == 7)
		{
			battleCha8.transform.DOPunchPosition(new Vector3(1, 0, 0), 1f, 10, 1f);
		}
		if (GManager.instance.enemyNo == 9)
		{
			battleCha13.transform.DOPunchPosition(new Vector3(1, 0, 0), 1f, 10, 1f);
		}
		if (GManager.instance.enemyNo == 10 || GManager.instance.enemyNo == 11)
		{
			battleCha12.transform.DOPunchPosition(new Vector3(1, 0, 0), 1f, 10, 1f);
		}
		if (GManager.instance.enemyNo == 12)
		{
			battleCha14.transform.DOPunchPosition(new Vector3(1, 0, 0), 1f, 10, 1f);
		}
		if (GManager.instance.enemyNo == 13)
		{
			battleCha15.transform.DOPunchPosition(new Vector3(1, 0, 0), 1f, 10, 1f);
		}
		if (GManager.instance.chaID == 1)
		{
			btCha13.GetComponent<Animator>().Play("battle1-1");
		}
		else if (GManager.instance.chaID == 2)
		{
			btCha23.GetComponent<Animator>().Play("battle2-1");
		}
		else
		{
			btCha33.GetComponent<Animator>().Play("battle3-1");
		}
	}

	/// <summary>
	/// The end-of-turn display: after 0.8 s, a fever shows the fever voice and cut-in; otherwise
	/// the good2 banner shows when Combo equals comboMAX and good1 when it does not, with the
	/// normal pose. After 1.5 s more the pose or cut-in is hidden and the banner cleared, 2.3 s in
	/// all. fever is read at both points, and Attack resets it only at 2.5 s, so both reads see the
	/// same value.
	/// </summary>
	IEnumerator wait()
	{
		
		yield return new WaitForSeconds(0.8f);
		if (fever >= 100)
		{
			if (GManager.instance.chaID == 1)
			{
				audioSource.PlayOneShot(V1Fever);
			}
			else if (GManager.instance.chaID == 2)
			{
				audioSource.PlayOneShot(V2Fever);
			}
			else
			{
				audioSource.PlayOneShot(V3Fever);
			}
		}
		if (fever >= 100)
			{
				if (GManager.instance.chaID == 1)
				{
					btCha12.gameObject.SetActive(true);
					btCha12.GetComponent<Animator>().Play("btcha1-2");
				}
				else if (GManager.instance.chaID == 2)
				{
					btCha22.gameObject.SetActive(true);
					btCha22.GetComponent<Animator>().Play("btcha2-2");
				}
				else
				{
					btCha32.gameObject.SetActive(true);
					btCha32.GetComponent<Animator>().Play("btcha3-2");
				}
			}
			else
			{
				if (GManager.instance.Combo == comboMAX)
				{
					Texture2D texture = Resources.Load("good2") as Texture2D;
					moziCom.sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), Vector2.zero);
					mozi.transform.DOShakeScale(0.5f, 3f, 10, 90, true);
				}
				else
				{
					Texture2D texture = Resources.Load("good1") as Texture2D;
					moziCom.sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), Vector2.zero);
					mozi.transform.DOShakeScale(0.5f, 3f, 10, 90, true);
				}
				if (GManager.instance.chaID == 1)
				{
					btCha14.gameObject.SetActive(true);
				}
				else if (GManager.instance.chaID == 2)
				{
					btCha24.gameObject.SetActive(true);
				}
				else
				{
					btCha34.gameObject.SetActive(true);
				}
			}
			yield return new WaitForSeconds(1.5f);
			if (fever >= 100)
			{
				if (GManager.instance.chaID == 1)
				{
					btCha12.gameObject.SetActive(false);
				}
				else if (GManager.instance.chaID == 2)
				{
					btCha22.gameObject.SetActive(false);
				}
				else
				{
					btCha32.gameObject.SetActive(false);
				}
			}
			else
			{

				if (GManager.instance.chaID == 1)
				{
					btCha14.gameObject.SetActive(false);
				}
				else if (GManager.instance.chaID == 2)
				{
					btCha24.gameObject.SetActive(false);
				}
				else
				{
					btCha34.gameObject.SetActive(false);
				}
			}
			Texture2D texture1 = Resources.Load("empty1") as Texture2D;
			moziCom.sprite = Sprite.Create(texture1, new Rect(0f, 0f, texture1.width, texture1.height), Vector2.zero);
	}

	/// <summary>
	/// kati is set to 1 and the state to "kati", so Update stops reading notes. After 1.5 s the
	/// music stops, an Album entry is set and the win pose, voice and banner are shown.
	/// </summary>
	IEnumerator youWin()
	{
		ComboCom.text = "";
		Combo2Com.text = "";

		kati = 1;
		GManager.instance.gameState = "kati";
		yield return new WaitForSeconds(1.5f);
		GManager.instance.sePlay = 1;
		SoundManager.soundManager.StopBgm();
		// Album entries 0 to 2 follow chaID and entries 3 to 5 follow eneCha 4 to 6. With eneCha 4
		// to 6 both the chaID entry and the eneCha entry are set.
		if (GManager.instance.chaID == 1)
		{
			GManager.instance.Album[0] = 1;

		}
		else if (GManager.instance.chaID == 2)
		{
			GManager.instance.Album[1] = 1;

		}
		else
		{
			audioSource.PlayOneShot(V3win1);
			GManager.instance.Album[2] = 1;
		}
		int rnd = Random.Range(1, 3);
		if (eneCha == 0)
		{
			if (rnd == 1)
			{
				if (GManager.instance.chaID == 1)
				{
					audioSource.PlayOneShot(V1win1);
				}
				else if (GManager.instance.chaID == 2)
				{
					audioSource.PlayOneShot(V2win1);
				}
				else
				{
					audioSource.PlayOneShot(V3win1);
				}
			}
			else
			{
				if (GManager.instance.chaID == 1)
				{
					audioSource.PlayOneShot(V1win2);
				}
				else if (GManager.instance.chaID == 2)
				{
					audioSource.PlayOneShot(V2win2);
				}
				else
				{
					audioSource.PlayOneShot(V3win2);
				}
			}
			if (GManager.instance.chaID == 1)
			{
				btCha13.gameObject.SetActive(false);
				btCha15.gameObject.SetActive(true);
				// The win animation name is "btcha", the chaID, "-5" and GManager.instance.huku.
				anime = "btcha1-5" + GManager.instance.huku;
				btCha15.GetComponent<Animator>().Play(anime);
			}
			else if (GManager.instance.chaID == 2)
			{
				btCha23.gameObject.SetActive(false);
				btCha25.gameObject.SetActive(true);
				anime = "btcha2-5" + GManager.instance.huku;
				btCha25.GetComponent<Animator>().Play(anime);
			}
			else
			{
				btCha33.gameObject.SetActive(false);
				btCha35.gameObject.SetActive(true);
				anime = "btcha3-5" + GManager.instance.huku;
				btCha35.GetComponent<Animator>().Play(anime);
			}
		}
		else if (eneCha == 4)
		{
			audioSource.PlayOneShot(V4make);
			btCha46.gameObject.SetActive(true);
			GManager.instance.Album[3] = 1;
		}
		else if (eneCha == 5)
		{
			audioSource.PlayOneShot(V5make);
			btCha56.gameObject.SetActive(true);
			GManager.instance.Album[4] = 1;
		}
		else if (eneCha == 6)
		{
			audioSource.PlayOneShot(V6make);
			btCha66.gameObject.SetActive(true);
			GManager.instance.Album[5] = 1;
		}
		Texture2D texture = Resources.Load("youwin") as Texture2D;
		moziCom.sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), Vector2.zero);
		mozi.transform.DOShakeScale(0.5f, 5f, 10, 90, true);
		yield return new WaitForSeconds(1.5f);
		// The reward is column 2 of listEnemy2, times 2 for rank 0 and times 2 × rank otherwise,
		// so rank 0 and rank 1 pay the same. For example a base of 50 at rank 3 gives 300G. A
		// BattleBg of 5 gives nothing. The text here and the money added at the end use the same
		// formula and must stay in step.
		if (GManager.instance.BattleBg != 5)
		{
			if (GManager.instance.rank == 0)
			{
				moneyCom.text = "+" + ((GManager.instance.listEnemy2[GManager.instance.enemyNo, 2]) * ((GManager.instance.rank + 1) * 2)) + "G";
			}
			else
			{
				moneyCom.text = "+" + ((GManager.instance.listEnemy2[GManager.instance.enemyNo, 2]) * (GManager.instance.rank * 2)) + "G";
			}
		}
		else
		{
			moneyCom.text = "";
		}
		if (GManager.instance.enemyNo == 0)
		{
			battleCha7.gameObject.SetActive(false);
		}
		if (GManager.instance.enemyNo == 1 || GManager.instance.enemyNo == 3)
		{
			battleCha5.gameObject.SetActive(false);
		}
		if (GManager.instance.enemyNo == 2 || GManager.instance.enemyNo == 8)
		{
			battleCha11.gameObject.SetActive(false);
		}
		if (GManager.instance.enemyNo == 4)
		{
			battleCha9.gameObject.SetActive(false);
		}
		if (GManager.instance.enemyNo == 5)
		{
			battleCha10.gameObject.SetActive(false);
		}
		if (GManager.instance.enemyNo == 6)
		{
			battleCha6.gameObject.SetActive(false);
		}
		if (GManager.instance.enemyNo == 7)
		{
			battleCha8.gameObject.SetActive(false);
		}
		if (GManager.instance.enemyNo == 9)
		{
			battleCha13.gameObject.SetActive(false);
		}
		if (GManager.instance.enemyNo == 10 || GManager.instance.enemyNo == 11)
		{
			battleCha12.gameObject.SetActive(false);
		}
		if (GManager.instance.enemyNo == 12)
		{
			battleCha14.gameObject.SetActive(false);
		}
		if (GManager.instance.enemyNo == 13)
		{
			battleCha15.gameObject.SetActive(false);
		}
		// While any of the three flags is 4, the win message depends on chaID; otherwise the plain
		// "win" message is sent.
		if (GManager.instance.nyami == 4 || GManager.instance.ruru == 4 || GManager.instance.arute == 4)
		{
			if (GManager.instance.chaID == 1)
			{
				flowchart.SendFungusMessage("winMomo" + GManager.instance.Lan);

			}
			else if (GManager.instance.chaID == 2)
			{
				flowchart.SendFungusMessage("winEmi" + GManager.instance.Lan);
			}
			else
			{
				flowchart.SendFungusMessage("winSango" + GManager.instance.Lan);
			}
		}
		else
		{
			flowchart.SendFungusMessage("win" + GManager.instance.Lan);
		}
		// From "keymati" on, Update waits for Submit.
		GManager.instance.gameState = "keymati";
		GManager.instance.life--;/*強化するごとにライフが減る*/
		if (GManager.instance.BattleBg != 5)
		{
			if (GManager.instance.rank == 0)
			{
				GManager.instance.money += GManager.instance.listEnemy2[GManager.instance.enemyNo, 2] * ((GManager.instance.rank + 1) * 2);
			}
			else
			{
				GManager.instance.money += GManager.instance.listEnemy2[GManager.instance.enemyNo, 2] * (GManager.instance.rank * 2);
			}
		}
	}

	/// <summary>
	/// Ends the battle in a loss: kati becomes -1, the state becomes "stop" and the music stops.
	/// The final pose shows, then after 0.5 s a random make voice and after 1.5 s more a Fungus
	/// message. lose2 is sent when turns ran out and lose when HP ran out, and the state then moves
	/// to "keymati" with stress up by 10 and life down by 3.
	/// </summary>
	IEnumerator youLose()
	{
		ComboCom.text = "";
		Combo2Com.text = "";
		kati = -1;
		GManager.instance.sePlay = 1;
		GManager.instance.gameState = "stop";
		SoundManager.soundManager.StopBgm();
		if (GManager.instance.chaID == 1)
		{
			btCha13.gameObject.SetActive(false);
			btCha16.gameObject.SetActive(true);
		}
		else if (GManager.instance.chaID == 2)
		{
			btCha23.gameObject.SetActive(false);
			btCha26.gameObject.SetActive(true);
		}
		else
		{
			btCha33.gameObject.SetActive(false);
			btCha36.gameObject.SetActive(true);
		}

		yield return new WaitForSeconds(0.5f);
		int rnd = Random.Range(1, 3);
		if (rnd == 1)
		{
			if (GManager.instance.chaID == 1)
			{
				audioSource.PlayOneShot(V1make1);
			}
			else if (GManager.instance.chaID == 2)
			{
				audioSource.PlayOneShot(V2make1);
			}
			else
			{
				audioSource.PlayOneShot(V3make1);
			}
		}
		else
		{
			if (GManager.instance.chaID == 1)
			{
				audioSource.PlayOneShot(V1make2);
			}
			else if (GManager.instance.chaID == 2)
			{
				audioSource.PlayOneShot(V2make2);
			}
			else
			{
				audioSource.PlayOneShot(V3make2);
			}
		}
		Texture2D texture = Resources.Load("youlose") as Texture2D;
		moziCom.sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), Vector2.zero);
		mozi.transform.DOShakeScale(0.5f, 3f, 10, 90, true);
		yield return new WaitForSeconds(1.5f);
		if (GManager.instance.turn == 0)
		{
			flowchart.SendFungusMessage("lose2" + GManager.instance.Lan);
		}
		else
		{
			flowchart.SendFungusMessage("lose" + GManager.instance.Lan);
		}
		GManager.instance.gameState = "keymati";
		GManager.instance.stress += 10;/*負けるごとにストレス上昇*/
		GManager.instance.life -= 3;/*負けるごとにライフ減少*/
	}

	/// <summary>
	/// Called on each physics step for every collider touching this object's trigger. A note whose
	/// tag matches a lane with a pending press counts one hit: AtkDamage and Combo each go up by 1.
	/// A note whose y lies between -4.0 and -3.5 is PERFECT and adds 2 fever; any other position is
	/// GOOD and adds 1. For example y = -3.7 is PERFECT and y = -3.2 is GOOD.
	/// </summary>
	void OnTriggerStay2D(Collider2D collision)
	{
		// Taken before the hits are counted so the code below can tell whether this call scored
		// one.
		float combo = GManager.instance.Combo;
		Vector3 posHan = collision.transform.position;
		if (collision.gameObject.tag == "notuC" && hanteiC == 1)
		{
			AtkDamage++;
			GManager.instance.Combo++;/*コンボ加算*/
			if (posHan.y <= -3.5 && posHan.y >= -4.0)
			{
				fever += 2;
				ViewDamage(2);
			}
			else
			{
				fever += 1;
				ViewDamage(1);
			}
			// The collider is turned off at once so the note cannot be hit again during the 0.1 s
			// before it is destroyed, and the lane flag is cleared so the same press takes no
			// second note.
			collision.GetComponent<BoxCollider2D>().enabled = false;
			Destroy(collision.gameObject, 0.1f);
			collision.transform.DOShakeScale(0.1f, 3.0f, 10, 90, true);
			Instantiate(FxStar, new Vector2(1.3f, -3.5f), transform.rotation);
			hanteiC = 0;
		}
		if (collision.gameObject.tag == "notuL" && hanteiL == 1)
		{
			AtkDamage++;
			GManager.instance.Combo++;/*コンボ加算*/
			if (posHan.y <= -3.5 && posHan.y >= -4.0)
			{
				fever += 2;
				ViewDamage(2);
			}
			else
			{
				fever += 1;
				ViewDamage(1);
			}
			collision.GetComponent<BoxCollider2D>().enabled = false;
			collision.transform.DOShakeScale(0.1f, 3.0f, 10, 90, true);
			Destroy(collision.gameObject, 0.1f);
			Instantiate(FxStar, new Vector2(0.5f, -3.5f), transform.rotation);
			hanteiL = 0;
		}
		if (collision.gameObject.tag == "notuR" && hanteiR == 1)
		{
			AtkDamage++;
			GManager.instance.Combo++;/*コンボ加算*/
			if (posHan.y <= -3.5 && posHan.y >= -4.0)
			{
				fever += 2;
				ViewDamage(2);
			}
			else
			{
				fever += 1;
				ViewDamage(1);
			}
			collision.GetComponent<BoxCollider2D>().enabled = false;
			collision.transform.DOShakeScale(0.1f, 3.0f, 10, 90, true);
			Destroy(collision.gameObject, 0.1f);
			Instantiate(FxStar, new Vector2(2.3f, -3.5f), transform.rotation);
			hanteiR = 0;
		}
		// The combo text and its punch follow a hit in this step only.
		if (GManager.instance.Combo != combo)
		{
			ComboCom.text = GManager.instance.Combo.ToString();
			Combo2Com.text = "HIT!";
			// The punch switches between up and down on each hit so that repeated hits stay
			// visible.
			if (comboAni == 0)
			{

				Combo.transform.DOPunchPosition(new Vector3(0, 1f, 0), 0.5f, 10, 1f);
				comboAni = 1;
			}
			else
			{

				Combo.transform.DOPunchPosition(new Vector3(0, -1f, 0), 0.5f, 10, 1f);
				comboAni = 0;
			}
		}
		// Clamped after adding, so 99 plus a PERFECT's 2 gives 100, not 101, before the SP slider
		// is updated.
		if (fever > 100)
		{
			fever = 100;
		}
		SPslider.value = fever;
	}

	/// <summary>
	/// Sets gameState back to "start", which lets Update run the battle again after the pause
	/// started when bat1 is 1.
	/// </summary>
	void talkEnd()
	{
		GManager.instance.gameState = "start";
	}

}
