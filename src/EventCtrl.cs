/*
 * Chooses which Fungus dialogue block to start when the scene opens, reading and updating flags on
 * the shared GManager. Branches are checked in priority order and only the first match runs. Each
 * matching branch except the title return leaves gameState at talk; if none match, it is cleared.
 */
using UnityEngine;

public class EventCtrl : MonoBehaviour
{
    public Fungus.Flowchart flowchart;

    // Start is called before the first frame update
    void Start()
    {
        GManager.instance.nextScene = "";

        // A scene already in talk state skips all branch selection, though nextScene has already
        // been cleared.
        if (GManager.instance.gameState == "talk") return;
        GManager.instance.gameState = "talk";

        //titleへ移動
        if (GManager.instance.hosyu == 99)
        {
            GManager.instance.hosyu = 1;
            talkEnd3();
        }
        else if (GManager.instance.arute == 99)//bad29%
        {
            // This branch and the hate branch both set Album slot 11.
            GManager.instance.Album[11] = 1;
            GManager.instance.end = 1;
            if (GManager.instance.chaID == 1) flowchart.SendFungusMessage("badend3");
            else if (GManager.instance.chaID == 2) flowchart.SendFungusMessage("badend3-2");
            else flowchart.SendFungusMessage("badend3-3");
        }
        //マルチエンド
        else if (GManager.instance.stress > 99)//bad
        {
            GManager.instance.Album[10] = 1;
            GManager.instance.end = 1;
            flowchart.SendFungusMessage("badend");
        }
        else if (GManager.instance.hate > 99)//bad
        {
            GManager.instance.Album[11] = 1;
            GManager.instance.end = 1;
            flowchart.SendFungusMessage("badend2");
        }
        else if (GManager.instance.rank == 0)
        {
            // rank 0 marks a first run; raising rank to 1 keeps this branch from matching again.
            GManager.instance.hosyu = 1;
            GManager.instance.rank = 1;
            flowchart.SendFungusMessage("story1-1");
        }
        else if (GManager.instance.story == 2)//ニャミィ戦の会話へ移動
        {
            GManager.instance.Album[3] = 1; //眠いニャミィ未登録
            GManager.instance.story = 3;
            //trueend
            if (GManager.instance.end1==0)
            {
                // The first pass through this branch plays nyami1 and sets end1, so a later pass
                // plays nyami1-2 instead.
                GManager.instance.end1 = 1;
                flowchart.SendFungusMessage("nyami1");
            }
            else
            {
                GManager.instance.end = 1;
                flowchart.SendFungusMessage("nyami1-2");
            }
            
        }

        else GManager.instance.gameState = "";
    }
    void talkEnd3()
    {
        // GManager persists through this load because of DontDestroyOnLoad.
        UnityEngine.SceneManagement.SceneManager.LoadScene("title");
    }

    void talkNyami()
    {
        // Plays story1-2 while end is 0, otherwise story1-3; setting end to 1 there normalises any
        // non-zero value.
        if (GManager.instance.end == 0)
        {
            flowchart.SendFungusMessage("story1-2");
        }
        else
        {
            GManager.instance.end = 1;
            flowchart.SendFungusMessage("story1-3");
        }

    }


}
