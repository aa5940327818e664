/*
 * Moves this object down by GManager's bpm each physics step while the game state is "start".
 */
using UnityEngine;

public class musicBoxCtrl : MonoBehaviour
{
    void FixedUpdate()
    {
        if(GManager.instance.gameState == "start")
        {
            Vector2 pos = transform.position;
            // On background 5, a combo count of 19 sets bpm to 0.1 and exactly 18 sets 0.18.
            if(GManager.instance.BattleBg == 5 && GManager.instance.ComboCnt > 18) {
                GManager.instance.bpm = 0.1f;
            }
            else if(GManager.instance.BattleBg == 5 && GManager.instance.ComboCnt >= 18) {
                GManager.instance.bpm = 0.18f;
            }
            pos.y -= GManager.instance.bpm;
            transform.position = pos;
        }
    }

    void OnDestroy() {
        // Each destroyed box lowers the shared combo count by one.
        GManager.instance.ComboCnt--;   
    }

}
