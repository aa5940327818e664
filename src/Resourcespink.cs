/*
 * Places a randomized column of "maruL" prefab copies at x = -1.15 once, when Start runs,
 * mirroring the blue spawner's x position, and increments the shared GManager.instance.ComboCnt
 * once per copy. One copy always sits at y = 3 × BgmTmp, and 20 independent rolls add copies
 * between 10 and 30 × BgmTmp. BgmTmp is read as is, so its value when this Start runs fixes every
 * height.
 */
using UnityEngine;

public class Resourcespink : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // If no "maruL" asset is found in a Resources folder, the cast yields null and every
        // Instantiate below throws.
        GameObject prefab = (GameObject)Resources.Load("maruL");
        // This copy is unconditional. With BgmTmp = 2 it lands at y = 6. If BgmTmp is still 0, all
        // copies here stack at y = 0, because this class does not apply the blue spawner's
        // default.
        Instantiate(prefab, new Vector2(-1.15f, 3f * GManager.instance.BgmTmp), Quaternion.identity);
        GManager.instance.ComboCnt++;

        // Range(1, 6) returns 1–5, so this passes one time in five. The one-in-three (Range(1, 3))
        // and one-in-two rolls alternate with it. Here the one-in-five rolls take even heights and
        // the one-in-two rolls take odd heights up to 21.
        if (UnityEngine.Random.Range(1, 6) == 1)
        {
            Instantiate(prefab, new Vector2(-1.15f, 10f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 3) == 1)
        {
            Instantiate(prefab, new Vector2(-1.15f, 11f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 6) == 1)
        {
            Instantiate(prefab, new Vector2(-1.15f, 12f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 3) == 1)
        {
            Instantiate(prefab, new Vector2(-1.15f, 13f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 6) == 1)
        {
            Instantiate(prefab, new Vector2(-1.15f, 14f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 3) == 1)
        {
            Instantiate(prefab, new Vector2(-1.15f, 15f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 6) == 1)
        {
            Instantiate(prefab, new Vector2(-1.15f, 16f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 3) == 1)
        {
            Instantiate(prefab, new Vector2(-1.15f, 17f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 6) == 1)
        {
            Instantiate(prefab, new Vector2(-1.15f, 18f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 3) == 1)
        {
            Instantiate(prefab, new Vector2(-1.15f, 19f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 6) == 1)
        {
            Instantiate(prefab, new Vector2(-1.15f, 20f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 3) == 1)
        {
            Instantiate(prefab, new Vector2(-1.15f, 21f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        // Height 22 has no roll here, so the next slot is 23. From 23 on, one-in-five rolls fall
        // on odd heights and one-in-two rolls on even ones.
        if (UnityEngine.Random.Range(1, 6) == 1)
        {
            Instantiate(prefab, new Vector2(-1.15f, 23f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 3) == 1)
        {
            Instantiate(prefab, new Vector2(-1.15f, 24f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 6) == 1)
        {
            Instantiate(prefab, new Vector2(-1.15f, 25f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 3) == 1)
        {
            Instantiate(prefab, new Vector2(-1.15f, 26f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        // Range(1, 4) returns 1–3, so heights 27 and 29 pass one time in three.
        if (UnityEngine.Random.Range(1, 4) == 1)
        {
            Instantiate(prefab, new Vector2(-1.15f, 27f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 3) == 1)
        {
            Instantiate(prefab, new Vector2(-1.15f, 28f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        if (UnityEngine.Random.Range(1, 4) == 1)
        {
            Instantiate(prefab, new Vector2(-1.15f, 29f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
        // Final roll. One Start adds 1 to 21 to ComboCnt, about 8.3 on average (1 + 10 × 0.5 + 8 ×
        // 0.2 + 2 × 0.33). With BgmTmp = 2 the highest copy sits at y = 60.
        if (UnityEngine.Random.Range(1, 3) == 1)
        {
            Instantiate(prefab, new Vector2(-1.15f, 30f * GManager.instance.BgmTmp), Quaternion.identity);
            GManager.instance.ComboCnt += 1;
        }
    }
}
