/*
 * Handles the player being hit in battle. Each 2D trigger entry plays a voice clip for the current
 * character, subtracts enemy-based damage from GManager's HP, shows damage text, spawns a hit
 * effect, and shakes and animates the character. FixedUpdate also polls GManager.sePlay to play
 * result clips. Character objects and the HP slider are found by name in Start, so they must exist
 * in the scene before any hit.
 */
using UnityEngine;
using DG.Tweening;

public class DestroyCtrl : MonoBehaviour
{
    [SerializeField] GameObject ParentObj;
    [SerializeField] GameObject DamageObj;
    [SerializeField] GameObject PosObj;
    [SerializeField] Vector3 AdjPos; 

    AudioSource audioSource;
    public AudioClip hit;
    public AudioClip V1damage1;
    public AudioClip V1damage2;
    public AudioClip V2damage1;
    public AudioClip V2damage2;
    public AudioClip V3damage1;
    public AudioClip V3damage2;
    public AudioClip yeah;
    public AudioClip kyupin;
    public AudioClip win;
    public AudioClip lose;

    public GameObject FxHit;
    GameObject btCha13,btCha23,btCha33,empty1;
    UnityEngine.UI.Slider HPslider;   //プレイヤーHPスライダー


    void Start()
    {
        audioSource = gameObject.GetComponent<AudioSource>();
        btCha13 = GameObject.Find("battleCha1");
        btCha23 = GameObject.Find("battleCha2");
        btCha33 = GameObject.Find("battleCha3");
        empty1 = GameObject.Find("empty1");
        HPslider = GameObject.Find("HpSlider").GetComponent<UnityEngine.UI.Slider>();
    }

    /// <summary>
    /// sePlay acts as a one-shot request: 1 asks for a result clip, 99 for kyupin, and playing a
    /// clip resets it to 0. The three checks under 1 are independent, so two clips can play in the
    /// same step.
    /// </summary>
    private void FixedUpdate()
    {
        if (GManager.instance.sePlay==1)
        {
            if (GManager.instance.ComboCnt <= 0)
            {
                GManager.instance.sePlay = 0;
                GetComponent<AudioSource>().PlayOneShot(yeah);
            }
            if (GManager.instance.NowHp < 0)
            {
                GManager.instance.sePlay = 0;
                GetComponent<AudioSource>().PlayOneShot(lose);
            }
            if (GManager.instance.gameState == "kati")
            {
                GManager.instance.sePlay = 0;
                GetComponent<AudioSource>().PlayOneShot(win);
            }


        }else if (GManager.instance.sePlay == 99)
        {
            GManager.instance.sePlay = 0;
            GetComponent<AudioSource>().PlayOneShot(kyupin);
        }
    }

    /// <summary>
    /// Spawns a MISS label under ParentObj at the screen position of PosObj plus AdjPos, seen
    /// through the main camera.
    /// </summary>
    void ViewDamage(int _damage)
    {
        GameObject createdDamageObj = Instantiate(DamageObj, ParentObj.transform);
        createdDamageObj.GetComponent<UnityEngine.UI.Text>().text = ("<color=#0000ff>MISS</color>");
        createdDamageObj.transform.position = RectTransformUtility.WorldToScreenPoint(Camera.main, PosObj.transform.position + AdjPos);
    }
    /// <summary>
    /// Spawns the numeric damage in red-tinted text at the screen position of empty1 plus AdjPos.
    /// </summary>
    void ViewDamage2(int _damage)
    {
        GameObject createdDamageObj = Instantiate(DamageObj, ParentObj.transform);
        createdDamageObj.GetComponent<UnityEngine.UI.Text>().text = ("<color=#ff6347>"+_damage.ToString()+"</color>");
        createdDamageObj.transform.position = RectTransformUtility.WorldToScreenPoint(Camera.main, empty1.transform.position + AdjPos);
    }

    /// <summary>
    /// Every trigger entry counts as one hit with argument 1. The colliding object is destroyed 0.1
    /// seconds later.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        PlayerDam(1);  //player damage
        Destroy(collision.gameObject,0.1f);
    }

    void PlayerDam(int yobidasi)
    {
        // Integer Random.Range excludes the maximum, so se is 1 or 2 and picks one of the two
        // voice clips. A chaID outside 1 to 3 plays no voice.
        int se = Random.Range(1, 3);
        if (se== 1) {
            if (GManager.instance.chaID == 1) GetComponent<AudioSource>().PlayOneShot(V1damage1);
            if (GManager.instance.chaID == 2) GetComponent<AudioSource>().PlayOneShot(V2damage1);
            if (GManager.instance.chaID == 3) GetComponent<AudioSource>().PlayOneShot(V3damage1);
        }
        else
        {
            if (GManager.instance.chaID == 1) GetComponent<AudioSource>().PlayOneShot(V1damage2);
            if (GManager.instance.chaID == 2) GetComponent<AudioSource>().PlayOneShot(V2damage2);
            if (GManager.instance.chaID == 3) GetComponent<AudioSource>().PlayOneShot(V3damage2);
        }


        int rnd = Random.Range(1, 6);
        // Damage is the enemy's column-1 value times (rank + 1), plus 1 to 5. For example, enemyNo
        // 0 (value 10) at rank 1 with rnd 3 gives 10 × 2 + 3 = 23.
        float damage = GManager.instance.listEnemy2[GManager.instance.enemyNo, 1] * (GManager.instance.rank + 1) + rnd;

        // Every argument except -1 takes this path, including the 1 from OnTriggerEnter2D. It
        // shows MISS, resets Combo and cuts the damage, so 23 becomes about 7.67.
        if (yobidasi!=-1){//kaihi
            ViewDamage(0);  //Miss
            damage = damage / 3;    //ダメージ軽減３分の１
            GManager.instance.Combo = 0;
            if (GManager.instance.chaID == 1) btCha13.GetComponent<Animator>().Play("battle1-3");
            else if (GManager.instance.chaID == 2) btCha23.GetComponent<Animator>().Play("battle2-3");
            else btCha33.GetComponent<Animator>().Play("battle3-3");
        }
        GManager.instance.NowHp -= damage;   //damageを受ける
        // The shown number is truncated, so 7.67 displays as 7, while NowHp keeps the fraction.
        ViewDamage2((int)damage);  //damage2
        HPslider.value = GManager.instance.NowHp;   //Hpスライダー
        // spawnPoint is 1 to 3 and picks one of three fixed spawn points for the hit effect.
        int spawnPoint = Random.Range(1, 4);
        if (spawnPoint == 1)
        {
            Instantiate(FxHit, new Vector2(-4, -1), transform.rotation);   //hit effect
        }else if (spawnPoint == 2)
        {
            Instantiate(FxHit, new Vector2(-3, -1.5f), transform.rotation);   //hit effect

        }
        else
        {
            Instantiate(FxHit, new Vector2(-4.5f, -0.5f), transform.rotation);   //hit effect

        }


        // DamAniP flips between 0 and 1 on each hit, so successive punches alternate between
        // up-right and down-left offsets.
        if (GManager.instance.DamAniP==0) {
            if (GManager.instance.chaID == 1)　btCha13.transform.DOPunchPosition(new Vector3(0.5f, 0.5f, 0), 0.5f, 10);
            else if (GManager.instance.chaID == 2) btCha23.transform.DOPunchPosition(new Vector3(0.5f, 0.5f, 0), 0.5f, 10);
            else btCha33.transform.DOPunchPosition(new Vector3(0.5f, 0.5f, 0), 0.5f, 10);
            GManager.instance.DamAniP = 1;
        }
        else
        {
            if (GManager.instance.chaID == 1)　btCha13.transform.DOPunchPosition(new Vector3(-0.5f, -0.5f, 0), 0.5f, 10);
            else if (GManager.instance.chaID == 2) btCha23.transform.DOPunchPosition(new Vector3(-0.5f, -0.5f, 0), 0.5f, 10);
            else btCha33.transform.DOPunchPosition(new Vector3(-0.5f, -0.5f, 0), 0.5f, 10);
            GManager.instance.DamAniP = 0;
        }

        // With MaxHp 50, NowHp 12 gives 24 percent and sets huku to "2". NowHp 13 gives exactly 26
        // percent and clears it.
        if (GManager.instance.NowHp/GManager.instance.MaxHp*100 < 26)
        {
            GManager.instance.huku = "2";
        }else GManager.instance.huku = "";

        // Only an argument of 1 also plays the -1 clip, after the -3 clip chosen above.
        if (yobidasi == 1)
        {
            if (GManager.instance.chaID == 1) btCha13.GetComponent<Animator>().Play("battle1-1");
            else if (GManager.instance.chaID == 2) btCha23.GetComponent<Animator>().Play("battle2-1");
            else btCha33.GetComponent<Animator>().Play("battle3-1");
        }
    } 
}
