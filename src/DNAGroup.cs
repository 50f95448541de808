/*
 * Reveals the textures of this object's particle materials one strip at a time. Awake copies every
 * pixel of each material's texture into colorArr, indexed [x][y]. While apear is true, FixedUpdate
 * writes those saved colors back one column (sidefrom 0) or one row (sidefrom 1) per texture every
 * MAXCOOL seconds, and currentBlock tracks each texture's progress. After a texture's last strip,
 * the shared stallTime counts down. OnDestroy writes the saved colors back over whole textures,
 * and the object follows the camera at depth zPos.
 */
using UnityEngine;
using System;
public class DNAGroup : MonoBehaviour 
{
    /// <summary>
    /// Holds one texture's saved pixels as colorData[x][y], with the width as the outer index and
    /// the height as the inner one.
    /// </summary>
    public struct ColorStruct
    {
        public Color[][] colorData;
    }

    Vector3 pos;
    int i;
    public float zPos;

    ParticleRenderer pRender;
    Texture2D[] txt2d;
    ColorStruct[] colorArr;
    /// <summary>
    /// currentBlock[i] is the next column or row to write for texture i; it starts at 0 and is
    /// rebuilt as zeros when a new pass is set up.
    /// </summary>
    int[] currentBlock;

    /// <summary>
    /// Seconds until the next strip is written; one value is shared by all textures.
    /// </summary>
    float cooldown;

    /// <summary>
    /// 0 reveals by columns, 1 by rows.
    /// </summary>
    int sidefrom;

    bool apear;

    /// <summary>
    /// Seconds to wait after a texture's last strip, drawn between minStallTime and maxStallTime;
    /// one value is shared by every texture.
    /// </summary>
    float stallTime;
    public float minStallTime;
    public float maxStallTime;

    public float MAXCOOL;

    public float alphaSpeed;

    ParticleRenderer[] renderArr;
    void Awake()
    {
        pRender = GetComponent<ParticleRenderer>();
        // Every per-material array is sized by the material count and indexed alike, so entry i in
        // each belongs to material i.
        txt2d = new Texture2D[pRender.materials.Length];
        renderArr = new ParticleRenderer[pRender.materials.Length];
        colorArr = new ColorStruct[pRender.materials.Length];
        currentBlock = new int[pRender.materials.Length];

        for (int i = 0; i < pRender.materials.Length; i++)
        {
            // Each material's main texture must be a readable Texture2D; otherwise the cast gives
            // null or GetPixel fails, and Awake throws.
            txt2d[i] = pRender.materials[i].mainTexture as Texture2D;   
            renderArr[i] = pRender;
            renderArr[i].material.mainTexture = txt2d[i];

            colorArr[i].colorData = new Color[txt2d[i].width][];
            for (int j = 0; j < colorArr[i].colorData.Length; j++)
            {
                colorArr[i].colorData[j] = new Color[txt2d[i].height];
                for (int k = 0; k < colorArr[i].colorData[j].Length; k++)
                {
                    // All four channels come from the same pixel, so colorData[j][k] equals the
                    // pixel at x j, y k.
                    colorArr[i].colorData[j][k].a = txt2d[i].GetPixel(j, k).a;
                    colorArr[i].colorData[j][k].r = txt2d[i].GetPixel(j, k).r;
                    colorArr[i].colorData[j][k].g = txt2d[i].GetPixel(j, k).g;
                    colorArr[i].colorData[j][k].b = txt2d[i].GetPixel(j, k).b;
                }   
            }
        }
       

        ResetTxtAll();
       
        for (int i = 0; i < pRender.materials.Length; i++)
        {
            pRender.materials[i].mainTexture = txt2d[i];
        }

        cooldown = MAXCOOL;

        // The int overload of Random.Range excludes its upper bound, so this gives 0 and the first
        // pass runs by columns.
        sidefrom = UnityEngine.Random.Range(0, 1);

        apear = true;

        // An energy of 1000 keeps each emitted particle alive for 1000 seconds.
        particleEmitter.minEnergy = 1000;
        particleEmitter.maxEnergy = 1000;

        stallTime = UnityEngine.Random.Range(minStallTime, maxStallTime); 

    }
	
    // Update is called once per frame
    void FixedUpdate() 
    {
        // Follows the camera on x and y while holding z at zPos.
        pos = Camera.main.transform.position;
        pos.z = zPos;
        transform.position = pos;

        if (apear)
        {
            switch (sidefrom)
            {
                case 0:
                    if (cooldown <= 0)
                    {
                        for (int i = 0; i < particleEmitter.particleCount; i++)
                        {
                            // Writes columns 0 through width-2 from the saved copy. For example, a
                            // 64-wide texture takes 63 strips, roughly 63 times MAXCOOL seconds,
                            // before its stall starts.
                            if (currentBlock[i] < txt2d[i].width - 1)
                            {
                                for (int j = 0; j < txt2d[i].height; j++)
                                {
                                    txt2d[i].SetPixel(currentBlock[i], j, colorArr[i].colorData[currentBlock[i]][j]);
                                }

                                // Apply uploads the changed pixels; until it runs, the new strip
                                // does not show.
                                txt2d[i].Apply();
                                currentBlock[i]++;
                                // The reset happens inside the loop, so every texture written this
                                // step waits together for the next strip.
                                cooldown = MAXCOOL;
                            }
                            else
                            {
                                // When several textures are finished, the shared stallTime drops
                                // once per finished texture each step.
                                if (stallTime <= 0)
                                {
                                    ResetTxt(i);
                                }
                                else
                                {
                                    stallTime -= Time.deltaTime;
                                }
                            }
                        }
                    }
                    else
                    {
                        cooldown -= Time.deltaTime;
                    }

                    break;

                case 1:
                    if (cooldown <= 0)
                    {
                        for (int i = 0; i < particleEmitter.particleCount; i++)
                        {
                            // Does the same reveal turned sideways: it writes rows 0 through
                            // height-2, each row reading colorData[x][row].
                            if (currentBlock[i] < txt2d[i].height - 1)
                            {
                                for (int j = 0; j < txt2d[i].width; j++)
                                {
                                    txt2d[i].SetPixel(j, currentBlock[i], colorArr[i].colorData[j][currentBlock[i]]);
                                }

                                txt2d[i].Apply();
                                currentBlock[i]++;
                                cooldown = MAXCOOL;
                            }
                            else
                            {
                                if (stallTime <= 0)
                                {
                                    ResetTxt(i);
                                }
                                else
                                {
                                    stallTime -= Time.deltaTime;
                                }
                            }
                        }
                    }
                    else
                    {
                        cooldown -= Time.deltaTime;
                    }

                    break;
            }
        }
        else
        {
            // Restores full alpha on every material's _TintColor, then sets up a fresh pass: a
            // side of 0 or 1, long-lived particles, a new stall and zeroed strip counters.
            Color temp = new Color();
            for (int i = 0; i < pRender.materials.Length; i++ )
            {
                temp = pRender.materials[i].GetColor("_TintColor");
                temp.a = 1;
                pRender.materials[i].SetColor("_TintColor", temp);
            }

            // Here the bound 2 lets the int Range return either 0 or 1.
            sidefrom = UnityEngine.Random.Range(0, 2);

            particleEmitter.minEnergy = 1000;
            particleEmitter.maxEnergy = 1000;

            stallTime = UnityEngine.Random.Range(minStallTime, maxStallTime);

            currentBlock = new int[pRender.materials.Length];
            apear = true;
        }

    }

    void ResetTxtAll()
    {
    }

    void ResetTxt(int index)
    {
    }

    /// <summary>
    /// Lowers the first material's _TintColor alpha by alphaSpeed per second and returns true once
    /// it reaches 0 or below. For example, alphaSpeed 0.5 takes about 2 seconds to fade from alpha
    /// 1.
    /// </summary>
    bool AlphaBlend()
    {
        Color temp = new Color();

        temp = pRender.material.GetColor("_TintColor");

        temp.a -= alphaSpeed * Time.deltaTime;

        pRender.material.SetColor("_TintColor", temp);

        if (pRender.material.GetColor("_TintColor").a <= 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Writes every saved pixel back into its texture and applies it, so each texture again holds
    /// the colors read in Awake.
    /// </summary>
    void OnDestroy()
    {
        for (int i = 0; i < txt2d.Length; i++)
        {
            for (int j = 0; j < txt2d[i].width; j++)
            {
                for (int k = 0; k < txt2d[i].height; k++)
                {
                    txt2d[i].SetPixel(j, k, colorArr[i].colorData[j][k]);
                }
            }
            txt2d[i].Apply();
        }
    }

}
