/*
 * Holds game-wide state in a single persistent instance that other scripts reach through
 * GManager.instance, covering character choice, stats, story and ending flags, battle counters,
 * sound requests and lookup tables. Awake keeps the first instance across scene loads and destroys
 * later copies. Start fills the enemy, character and date tables with fixed values. The battle and
 * event scripts read and write these public fields directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class GManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake; DestroyCtrl and EventCtrl dereference it directly, so a GManager
    /// must exist before they run.
    /// </summary>
    public static GManager instance;

    public int chaID = 1;
    public float dateY = 0;
    public float dateM = 0;
    public float dateW = 1;
    public float stress = 0;
    public int life = 300;
    public float Gts = 0;
    public float Lck = 0;
    public float money = 1000;
    public float love = 0;
    public float hate = 0;
    /// <summary>
    /// MaxHp and NowHp start equal, and DestroyCtrl compares their ratio against 26 percent.
    /// </summary>
    public float MaxHp = 50;
    public float Pow = 10;
    /// <summary>
    /// Enemy damage is scaled by rank plus one, and a rank of 0 sends EventCtrl to the first story
    /// block.
    /// </summary>
    public float rank = 0;
    public float story = 0;
    public string Lan = "";
    public int window = 1; //0.1.2 

    //intro
    public float mixShokai = 0;
    public float dateShokai = 0;
    public float lesShokai = 0;
    public float batShokai = 0;
    public float Language = 0;

    /// <summary>
    /// EventCtrl sets this to "talk" during dialogue, and "kati" triggers the win clip in
    /// DestroyCtrl.
    /// </summary>
    public string gameState = "";
    public float NowHp = 50;

    public string[,] listEnemy = new string[30, 2];//敵一覧[敵番号,name]
    /// <summary>
    /// Column 1 is the base that DestroyCtrl multiplies by rank plus one on each hit.
    /// </summary>
    public float[,] listEnemy2 = new float[30, 6];//敵一覧[敵番号0,event1,hp2,ex3,waza4,3waza判定値5]
    public float[,] listCha = new float[3, 5];//キャラパラ[キャラ数,[pow0,asi1,Gts2]]
    public float[] listDate = new float[6];
    /// <summary>
    /// EventCtrl sets slots 3, 10 and 11 to 1.
    /// </summary>
    public int[] Album = new int[22];
    public int[,] momo = new int[10, 2];//トレーニング段数　hit0,MaxCnt1
    public int[,] emy = new int[10, 2];//同
    public int[,] san = new int[10, 2];//同

    public int les1, les2, les3, les4, bat1;
    /// <summary>
    /// arute 99 and hosyu 99 each select a special branch in EventCtrl, while end and end1 record
    /// ending progress.
    /// </summary>
    public int nyami, ruru, ruru2, arute, end, end1, end2, end3, hosyu;
    public int selectKekka=0;
    public float CurX, CurY;
    public string nextScene = "";
    public int enemyNo = 0;
    public float Combo = 0;
    public float ComboCnt = 0;
    /// <summary>
    /// A request flag consumed by DestroyCtrl.FixedUpdate: 1 asks for result clips, 99 for kyupin,
    /// and it resets to 0 once played.
    /// </summary>
    public int sePlay = 0;
    public string huku;
    public int nextDay = 0;
    public int BattleBg = 1;
    public float BgmTmp = 0;
    public float bpm = 120;
    public int turn = 0;
    /// <summary>
    /// Alternates between 0 and 1 to flip the direction of the hit shake.
    /// </summary>
    public int DamAniP = 0;
    public int gameKidou = 0;
    public int haigoAisatu = 0;

    /// <summary>
    /// Only the first instance survives. A later copy, such as one in a reloaded scene, destroys
    /// its whole GameObject and returns so nothing else runs in Awake.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            return;
        }
    }

    // Start is called before the first frame update
    void Start()
    {


        //敵一覧list0
        listEnemy[0, 0] = "アメショーちゃん"; listEnemy[0, 1] = "battle7";//[敵番号,name]
        // Rows 0 to 13 are filled, while rows 14 to 29 keep null names and zero values, so an
        // enemyNo there gives zero base damage.
        listEnemy2[0, 0] = 50f; listEnemy2[0, 1] = 10f; listEnemy2[0, 2] = 100f; listEnemy2[0, 3] = 1f; listEnemy2[0, 4] = 0f; listEnemy2[0, 5] = 5f;//[敵番号0,event1,hp2,ex3,waza4,3waza判定値5]
        listEnemy[1, 0] = "ミケちゃん"; listEnemy[1, 1] = "battle5";//[敵番号,name]
        listEnemy2[1, 0] = 80f; listEnemy2[1, 1] = 12f; listEnemy2[1, 2] = 150f; listEnemy2[1, 3] = 2f; listEnemy2[1, 4] = 1f; listEnemy2[1, 5] = 7f;//[敵番号0,event1,hp2,ex3,waza4,3waza判定値5]
        listEnemy[2, 0] = "ニャミィ"; listEnemy[2, 1] = "battle11";//[敵番号,name]
        listEnemy2[2, 0] = 80f; listEnemy2[2, 1] = 15f; listEnemy2[2, 2] = 200f; listEnemy2[2, 3] = 7f; listEnemy2[2, 4] = 2f; listEnemy2[2, 5] = 12f;//[敵番号0,event1,hp2,ex3,waza4,3waza判定値5]

        listEnemy[3, 0] = "ミケちゃん"; listEnemy[3, 1] = "battle5";//[敵番号,name]
        listEnemy2[3, 0] = 40f; listEnemy2[3, 1] = 8f; listEnemy2[3, 2] = 100f; listEnemy2[3, 3] = 3f; listEnemy2[3, 4] = 3f; listEnemy2[3, 5] = 7f;//[敵番号0,event1,hp2,ex3,waza4,3waza判定値5]
        listEnemy[4, 0] = "ベンガルちゃん"; listEnemy[4, 1] =  "battle9";//[敵番号,name]
        listEnemy2[4, 0] = 120f; listEnemy2[4, 1] = 12f; listEnemy2[4, 2] = 180f; listEnemy2[4, 3] = 3f; listEnemy2[4, 4] = 4f; listEnemy2[4, 5] = 9f;//[敵番号0,event1,hp2,ex3,waza4,3waza判定値5]
        listEnemy[5, 0] = "ベンガルちゃん様"; listEnemy[5, 1] = "battle10";//[敵番号,name]
        listEnemy2[5, 0] = 150f; listEnemy2[5, 1] = 15f; listEnemy2[5, 2] = 250f; listEnemy2[5, 3] = 3f; listEnemy2[5, 4] = 5f; listEnemy2[5, 5] = 8f;//[敵番号0,event1,hp2,ex3,waza4,3waza判定値5]
        listEnemy[6, 0] = "ミケちゃん様"; listEnemy[6, 1] = "battle6";//[敵番号,name]
        listEnemy2[6, 0] = 150f; listEnemy2[6, 1] = 15f; listEnemy2[6, 2] = 220f; listEnemy2[6, 3] = 3f; listEnemy2[6, 4] = 6f; listEnemy2[6, 5] = 6f;//[敵番号0,event1,hp2,ex3,waza4,3waza判定値5]
        listEnemy[7, 0] = "アメショーちゃん様"; listEnemy[7, 1] = "battle8";//[敵番号,name]
        // Column 5 of row 7 is assigned twice, and the later value, 4, is the one kept.
        listEnemy2[7, 0] = 160f; listEnemy2[7, 1] = 15f; listEnemy2[7, 2] = 250f; listEnemy2[7, 3] = 3f; listEnemy2[7, 4] = 7f; listEnemy2[7, 5] = 7f; listEnemy2[7, 5] = 4f;//[敵番号0,event1,hp2,ex3,waza4,3waza判定値5]
        listEnemy[8, 0] = "ニャミィ"; listEnemy[8, 1] = "battle11";//[敵番号,name]
        listEnemy2[8, 0] = 80f; listEnemy2[8, 1] = 10f; listEnemy2[8, 2] = 250f; listEnemy2[8, 3] = 7f; listEnemy2[8, 4] = 8f; listEnemy2[8, 5] = 12f;//[敵番号0,event1,hp2,ex3,waza4,3waza判定値5]

        listEnemy[9, 0] = "アルテミニャ"; listEnemy[9, 1] = "battle13";//[敵番号,name]
        listEnemy2[9, 0] = 100f; listEnemy2[9, 1] = 15f; listEnemy2[9, 2] = 500f; listEnemy2[9, 3] = 3f; listEnemy2[9, 4] = 9f; listEnemy2[9, 5] = 14f;//[敵番号0,event1,hp2,ex3,waza4,3waza判定値5]
        listEnemy[10, 0] = "るるにゃ"; listEnemy[10, 1] = "battle12";//[敵番号,name]
        listEnemy2[10, 0] = 100f; listEnemy2[10, 1] = 20f; listEnemy2[10, 2] = 320f; listEnemy2[10, 3] = 3f; listEnemy2[10, 4] = 10f; listEnemy2[10, 5] = 13f;//[敵番号0,event1,hp2,ex3,waza4,3waza判定値5]
        listEnemy[11, 0] = "るるにゃ"; listEnemy[11, 1] = "battle12";//[敵番号,name]
        listEnemy2[11, 0] = 90f; listEnemy2[11, 1] = 20f; listEnemy2[11, 2] = 380f; listEnemy2[11, 3] = 3f; listEnemy2[11, 4] = 11f; listEnemy2[11, 5] = 13f;//[敵番号0,event1,hp2,ex3,waza4,3waza判定値5]

        listEnemy[12, 0] = "侵略者・ニンゲン"; listEnemy[12, 1] = "battle14";//[敵番号,name]
        // Rows 12 and 13 have a column-2 value of 0.
        listEnemy2[12, 0] = 100f; listEnemy2[12, 1] = 10f; listEnemy2[12, 2] = 0f; listEnemy2[12, 3] = 3f; listEnemy2[12, 4] = 1f; listEnemy2[12, 5] = 10f;//[敵番号0,event1,hp2,ex3,waza4,3waza判定値5]
        listEnemy[13, 0] = "侵略者・超ニンゲン"; listEnemy[13, 1] = "battle15";//[敵番号,name]
        listEnemy2[13, 0] = 120f; listEnemy2[13, 1] = 12f; listEnemy2[13, 2] = 0f; listEnemy2[13, 3] = 3f; listEnemy2[13, 4] = 1f; listEnemy2[13, 5] = 11f;//[敵番号0,event1,hp2,ex3,waza4,3waza判定値5]




        //キャラバトルパラ
        listCha[0, 0] = 50f; listCha[0, 1] = 12f; listCha[0, 2] = 10f;//[キャラ数0,[pow0,asi1,Gts2]]
        // Only columns 0 to 2 of each character row are set; columns 3 and 4 stay 0.
        listCha[1, 0] = 40f; listCha[1, 1] = 18f; listCha[1, 2] = 5f;//[キャラ数0,[pow0,asi1,Gts2]]
        listCha[2, 0] = 65f; listCha[2, 1] = 15f; listCha[2, 2] = 0f;//[キャラ数0,[pow0,asi1,Gts2]]
        //日付
        listDate[0] = 0; listDate[1] = 1000; listDate[2] = 2400; listDate[3] = 3200; listDate[4] = 6000; listDate[5] = 10000;


    }
}
