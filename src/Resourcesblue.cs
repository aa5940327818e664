/*
 * Places a randomized vertical column of "maruR" prefab copies at x = 1.15 once, when Start runs,
 * and adds one to the shared GManager.instance.ComboCnt for each copy created. One copy always
 * goes at y = 8 × BgmTmp, then 21 independent rolls decide whether copies also appear at y = 10
 * through 30 × BgmTmp. Of the three spawners, only this one gives BgmTmp a default.
 */
using UnityEngine;

public class Resourcesblue : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // A BgmTmp of exactly 0 would put every copy at y = 0, so it is replaced with 2, which
        // puts the first copy at y = 16 and the highest possible one at y = 60.
        if (GManager.instance.BgmTmp == 0)
        {
            GManager.instance.BgmTmp = 2.00f;
        }
        // Resources.Load looks the asset up by name in Resources folders. If it is missing, prefab
        // is null and the Instantiate calls below throw.
        GameObject prefab = (GameObject)Resources.Load("maruR");
        Instantiate(prefab, new Vector2(1.15f, 8f*GManager.instance.BgmTmp), Quaternion.identity);
        // ComboCnt rises once per Instantiate, so it tracks exactly how many copies this component
        // made.
        GManager.instance.ComboCnt++;

        // With int arguments Random.Range excludes the upper bound. Range(1, 3) yields 1 or 2 and
        // passes half the time, Range(1, 6) passes one time in five, and Range(1, 4) one time in
        // three. Even heights 10–30 roll one in two, and odd heights 11–25 roll one in five.
        if (UnityEngine.Random.Range(1, 3) == 1)
        {
            Instantiate(prefab, new Vector2(1.15f, 10f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 6) == 1)
        {
            Instantiate(prefab, new Vector2(1.15f, 11f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 3) == 1)
        {
            Instantiate(prefab, new Vector2(1.15f, 12f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 6) == 1)
        {
            Instantiate(prefab, new Vector2(1.15f, 13f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 3) == 1)
        {
            Instantiate(prefab, new Vector2(1.15f, 14f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 6) == 1)
        {
            Instantiate(prefab, new Vector2(1.15f, 15f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 3) == 1)
        {
            Instantiate(prefab, new Vector2(1.15f, 16f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 6) == 1)
        {
            Instantiate(prefab, new Vector2(1.15f, 17f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 3) == 1)
        {
            Instantiate(prefab, new Vector2(1.15f, 18f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 6) == 1)
        {
            Instantiate(prefab, new Vector2(1.15f, 19f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 3) == 1)
        {
            Instantiate(prefab, new Vector2(1.15f, 20f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 6) == 1)
        {
            Instantiate(prefab, new Vector2(1.15f, 21f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 3) == 1)
        {
            Instantiate(prefab, new Vector2(1.15f, 22f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 6) == 1)
        {
            Instantiate(prefab, new Vector2(1.15f, 23f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 3) == 1)
        {
            Instantiate(prefab, new Vector2(1.15f, 24f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 6) == 1)
        {
            Instantiate(prefab, new Vector2(1.15f, 25f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 3) == 1)
        {
            Instantiate(prefab, new Vector2(1.15f, 26f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        // Heights 27 and 29 switch from one-in-five to one-in-three odds.
        if (UnityEngine.Random.Range(1, 4) == 1)
        {
            Instantiate(prefab, new Vector2(1.15f, 27f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 3) == 1)
        {
            Instantiate(prefab, new Vector2(1.15f, 28f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 4) == 1)
        {
            Instantiate(prefab, new Vector2(1.15f, 29f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        // Last roll. One Start adds 1 to 22 to ComboCnt, about 8.8 on average (1 + 11 × 0.5 + 8 ×
        // 0.2 + 2 × 0.33).
        if (UnityEngine.Random.Range(1, 3) == 1)
        {
            Instantiate(prefab, new Vector2(1.15f, 30f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
    }
}
