/*
 * Places "maruC" prefab copies at x = 0.02, between the other two spawners' x positions, once when
 * Start runs, and raises the shared GManager.instance.ComboCnt once per copy. One copy is always
 * at y = 5 × BgmTmp, and nine independent one-in-three rolls may add copies at heights 15–20 and
 * 25–27 × BgmTmp.
 */
using UnityEngine;

public class Resourcesyelow : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GameObject prefab = (GameObject)Resources.Load("maruC");
        // With BgmTmp = 2 this guaranteed copy is at y = 10. BgmTmp is not defaulted here, so a
        // value of 0 puts every copy at y = 0.
        Instantiate(prefab, new Vector2(0.02f, 5f * GManager.instance.BgmTmp), Quaternion.identity);
        GManager.instance.ComboCnt++;
        // Range(1, 4) excludes 4 and yields 1, 2 or 3, so each roll passes one time in three. The
        // total added to ComboCnt ranges from 1 to 10, averaging 4.
        if (UnityEngine.Random.Range(1, 4) == 1)
        {
            Instantiate(prefab, new Vector2(0.02f, 15f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 4) == 1)
        {
            Instantiate(prefab, new Vector2(0.02f, 16f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 4) == 1)
        {
            Instantiate(prefab, new Vector2(0.02f, 17f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 4) == 1)
        {
            Instantiate(prefab, new Vector2(0.02f, 18f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 4) == 1)
        {
            Instantiate(prefab, new Vector2(0.02f, 19f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 4) == 1)
        {
            Instantiate(prefab, new Vector2(0.02f, 20f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        // No rolls cover heights 21–24, so the column has a gap between 20 and 25.
        if (UnityEngine.Random.Range(1, 4) == 1)
        {
            Instantiate(prefab, new Vector2(0.02f, 25f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 4) == 1)
        {
            Instantiate(prefab, new Vector2(0.02f, 26f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 4) == 1)
        {
            Instantiate(prefab, new Vector2(0.02f, 27f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
    }
}
