/*
 * Plays one of three loading animations at random along with the Load clip, then after a short
 * delay loads the scene named by GManager's nextScene. Before loading, it rewrites nextScene for
 * two cases: the room scene gets a character and language suffix, and the battle-select scene is
 * redirected to an event scene during story 2.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{
    AudioSource audioSource;

    public AudioClip Load;

    // Start is called before the first frame update
    void Start()
    {
        //----음향 얻어오기-------
        audioSource = this.gameObject.GetComponent<AudioSource>();

        // The integer overload excludes the upper bound, so this yields 1, 2 or 3, and each maps
        // to one animation.
        int random = Random.Range(1, 4);

        if (random == 1) {
            //----로딩 화면 그리기-------
            GetComponent<Animator>().Play("load");
        }
        else if (random == 2) {
            //----로딩 화면 그리기-------
            GetComponent<Animator>().Play("load1");
        }
        else {
            //----로딩 화면 그리기-------
            GetComponent<Animator>().Play("load2");
        }

        audioSource.PlayOneShot(Load);
        // Waiting 0.1 seconds before the scene change lets the animation and sound start first.
        Invoke("DelayMethod", 0.1f);
    }

    void DelayMethod() {
        if (GManager.instance.nextScene == "myRoom") {
            if (GManager.instance.chaID == 1) {
                GManager.instance.nextScene += GManager.instance.Lan;
            }
            else {
                GManager.instance.nextScene += GManager.instance.chaID.ToString();
                GManager.instance.nextScene += GManager.instance.Lan;
            }
            UnityEngine.SceneManagement.SceneManager.LoadScene(GManager.instance.nextScene);
        }
        else if (GManager.instance.nextScene == "BattleSele" && GManager.instance.story == 2) {
            GManager.instance.nextScene = "Event" + GManager.instance.Lan;
            UnityEngine.SceneManagement.SceneManager.LoadScene(GManager.instance.nextScene);
        }
        else {
            UnityEngine.SceneManagement.SceneManager.LoadScene(GManager.instance.nextScene);
        }
    }
}
