/*
 * Builds the map backdrop from shared game state. OpenMap swaps the tree and fence sprites to the
 * styles stored in HeroForm, spawns one equipment object per HeroForm slot and one soul-equipment
 * object per SoulEquipmentForm slot, and spawns the sheep when StoryControl.m_heroSheep is set.
 * Each spawned object is written back into HeroForm.m_EMObj, SoulEquipmentForm.m_SolEMObj or
 * HeroForm.m_HeroSheep, at the same index it was read from, so those arrays must be at least as
 * long as the counts used. Random placements keep redrawing until MovePath accepts the point. The
 * spawns are created without a parent, so CloseMap, which destroys only this GameObject, leaves
 * them in the scene.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class BattleMapItem : MonoBehaviour
{
    /// <summary>
    /// Renderers whose sprite ResetTree replaces, all with the same sprite.
    /// </summary>
    public SpriteRenderer[] m_Tree;   //樹
    /// <summary>
    /// Fence renderer groups; each group gets its own sprite file, q1 to q10, inside the folder
    /// ResetFence picks. No Q3 group exists, so no q3 sprite is ever loaded.
    /// </summary>
    public SpriteRenderer[] m_FenceQ1;//欄杆
    public SpriteRenderer[] m_FenceQ2;
    public SpriteRenderer[] m_FenceQ4;
    public SpriteRenderer[] m_FenceQ5;
    public SpriteRenderer[] m_FenceQ6;
    public SpriteRenderer[] m_FenceQ7;
    public SpriteRenderer[] m_FenceQ8;
    public SpriteRenderer[] m_FenceQ9;
    public SpriteRenderer[] m_FenceQ10;

    /// <summary>
    /// 打開背景視窗
    /// </summary>
    public void OpenMap()
    {
        //樹
        ResetTree(HeroForm.m_EM3xx);
        //欄杆
        ResetFence(HeroForm.m_EM4xx);

        //地圖裝備
        for (int i = 0; i < HeroForm.m_EMCount; i++)
        {
            // The three HeroForm arrays are parallel and indexed by i. Values are turned into
            // strings here, and CreateEM builds a resource path from the first and parses the
            // other two back into coordinates. i also chooses the m_EMObj slot that receives the
            // spawn.
            CreateEM(HeroForm.m_EMAxx[i].ToString(), HeroForm.m_EMAxX[i].ToString(), HeroForm.m_EMAxY[i].ToString(), i);
        }

        //神器裝備
        for (int i = 0; i < SoulEquipmentForm.m_SolEmMapCount; i++)
        {
            // Only the name is passed; the position is chosen at random inside CreateSolEM, and i
            // picks the m_SolEMObj slot.
            CreateSolEM(SoulEquipmentForm.m_SolEMAxx[i].ToString(), i);
        }

        //出現羊
        if (StoryControl.m_heroSheep)
        {
            // Runs last, after the equipment has been spawned.
            CreateHeroSheep();
        }
    }

    /// <summary>
    /// 關閉背景視窗
    /// </summary>
    public void CloseMap()
    {
        // Unity carries out Destroy at the end of the current frame, not at once.
        Destroy(this.gameObject);
    }

    /// <summary>
    /// 創造羊
    /// </summary>
    public void CreateHeroSheep()
    {
        // The first candidate comes from one box, and every retry comes from a slightly wider box.
        // The loop keeps drawing until IsObjPosInHSPolygon accepts the point, so the sheep only
        // ever spawns where that test returns true.
        Vector3 _pos = new Vector3(Random.Range(-9.89f, 11.01f), Random.Range(-20.84f, -3.12f));
        while (!MovePath.IsObjPosInHSPolygon(_pos))
        {
            _pos = new Vector3(Random.Range(-11.35f, 13.44f), Random.Range(-21.10f, -2.77f));
        }

        // The spawned sheep is stored in HeroForm.m_HeroSheep, and the saved decorations below are
        // applied to that instance.
        HeroForm.m_HeroSheep = (PaperDollObj)Instantiate(Resources.Load<PaperDollObj>("Parfeb/HeroSheep"), _pos, Quaternion.identity);


        // When the saved HeroSheep node turns into an empty string, this whole block is skipped
        // and the sheep keeps the prefab's default look.
        if (PXSave.instance.saveJSON["characterform"]["HeroSheep"].ToString().Length > 0)
        {
            // Each base slot, from foot through mouth, takes the sprite name stored under that
            // part's pdname key.
            HeroForm.m_HeroSheep.SetDecorate(PaperDollObj.Decorate.Foot, PXSave.instance.saveJSON["characterform"]["HeroSheep"]["foot"]["pdname"]);
            HeroForm.m_HeroSheep.SetDecorate(PaperDollObj.Decorate.Body, PXSave.instance.saveJSON["characterform"]["HeroSheep"]["body"]["pdname"]);
            HeroForm.m_HeroSheep.SetDecorate(PaperDollObj.Decorate.Hairy, PXSave.instance.saveJSON["characterform"]["HeroSheep"]["head"]["pdname"]);
            HeroForm.m_HeroSheep.SetDecorate(PaperDollObj.Decorate.Face, PXSave.instance.saveJSON["characterform"]["HeroSheep"]["face"]["pdname"]);
            HeroForm.m_HeroSheep.SetDecorate(PaperDollObj.Decorate.Eye1, PXSave.instance.saveJSON["characterform"]["HeroSheep"]["eye1"]["pdname"]);
            HeroForm.m_HeroSheep.SetDecorate(PaperDollObj.Decorate.Eye2, PXSave.instance.saveJSON["characterform"]["HeroSheep"]["eye2"]["pdname"]);
            HeroForm.m_HeroSheep.SetDecorate(PaperDollObj.Decorate.Mouth, PXSave.instance.saveJSON["characterform"]["HeroSheep"]["mouth"]["pdname"]);

            HeroForm.m_HeroSheep.SetDecorate(PaperDollObj.Decorate.FaceDecorate, PXSave.instance.saveJSON["characterform"]["HeroSheep"]["faceD"]["pdname"]);
            // Each decoration's trans array holds nine floats. Entries 0 to 2 are the local
            // position, 3 to 5 are Euler angles and 6 to 8 are the local scale. The angles are
            // assigned to eulerAngles, which is a world-space rotation, while position and scale
            // are local.
            HeroForm.m_HeroSheep.m_FD.transform.localPosition = new Vector3(
                PXSave.instance.saveJSON["characterform"]["HeroSheep"]["faceD"]["trans"][0].AsFloat,
                PXSave.instance.saveJSON["characterform"]["HeroSheep"]["faceD"]["trans"][1].AsFloat,
                PXSave.instance.saveJSON["characterform"]["HeroSheep"]["faceD"]["trans"][2].AsFloat
                );

            HeroForm.m_HeroSheep.m_FD.transform.eulerAngles = new Vector3(
                PXSave.instance.saveJSON["characterform"]["HeroSheep"]["faceD"]["trans"][3].AsFloat,
                PXSave.instance.saveJSON["characterform"]["HeroSheep"]["faceD"]["trans"][4].AsFloat,
                PXSave.instance.saveJSON["characterform"]["HeroSheep"]["faceD"]["trans"][5].AsFloat
                );

            HeroForm.m_HeroSheep.m_FD.transform.localScale = new Vector3(
                PXSave.instance.saveJSON["characterform"]["HeroSheep"]["faceD"]["trans"][6].AsFloat,
                PXSave.instance.saveJSON["characterform"]["HeroSheep"]["faceD"]["trans"][7].AsFloat,
                PXSave.instance.saveJSON["characterform"]["HeroSheep"]["faceD"]["trans"][8].AsFloat
                );

            // Head decoration, applied to m_HD, uses the same nine-float layout as the face
            // decoration.
            HeroForm.m_HeroSheep.SetDecorate(PaperDollObj.Decorate.HeadDecorate, PXSave.instance.saveJSON["characterform"]["HeroSheep"]["headD"]["pdname"]);
            HeroForm.m_HeroSheep.m_HD.transform.localPosition = new Vector3(
                PXSave.instance.saveJSON["characterform"]["HeroSheep"]["headD"]["trans"][0].AsFloat,
                PXSave.instance.saveJSON["characterform"]["HeroSheep"]["headD"]["trans"][1].AsFloat,
                PXSave.instance.saveJSON["characterform"]["HeroSheep"]["headD"]["trans"][2].AsFloat
                );

            HeroForm.m_HeroSheep.m_HD.transform.eulerAngles = new Vector3(
                PXSave.instance.saveJSON["characterform"]["HeroSheep"]["headD"]["trans"][3].AsFloat,
                PXSave.instance.saveJSON["characterform"]["HeroSheep"]["headD"]["trans"][4].AsFloat,
                PXSave.instance.saveJSON["characterform"]["HeroSheep"]["headD"]["trans"][5].AsFloat
                );

            HeroForm.m_HeroSheep.m_HD.transform.localScale = new Vector3(
                PXSave.instance.saveJSON["characterform"]["HeroSheep"]["headD"]["trans"][6].AsFloat,
                PXSave.instance.saveJSON["characterform"]["HeroSheep"]["headD"]["trans"][7].AsFloat,
                PXSave.instance.saveJSON["characterform"]["HeroSheep"]["headD"]["trans"][8].AsFloat
                );

            // Body decoration, applied to m_BD, uses the same layout again.
            HeroForm.m_HeroSheep.SetDecorate(PaperDollObj.Decorate.BodyDecorate, PXSave.instance.saveJSON["characterform"]["HeroSheep"]["bodyD"]["pdname"]);
            HeroForm.m_HeroSheep.m_BD.transform.localPosition = new Vector3(
                PXSave.instance.saveJSON["characterform"]["HeroSheep"]["bodyD"]["trans"][0].AsFloat,
                PXSave.instance.saveJSON["characterform"]["HeroSheep"]["bodyD"]["trans"][1].AsFloat,
                PXSave.instance.saveJSON["characterform"]["HeroSheep"]["bodyD"]["trans"][2].AsFloat
                );

            HeroForm.m_HeroSheep.m_BD.transform.eulerAngles = new Vector3(
                PXSave.instance.saveJSON["characterform"]["HeroSheep"]["bodyD"]["trans"][3].AsFloat,
                PXSave.instance.saveJSON["characterform"]["HeroSheep"]["bodyD"]["trans"][4].AsFloat,
                PXSave.instance.saveJSON["characterform"]["HeroSheep"]["bodyD"]["trans"][5].AsFloat
                );

            HeroForm.m_HeroSheep.m_BD.transform.localScale = new Vector3(
                PXSave.instance.saveJSON["characterform"]["HeroSheep"]["bodyD"]["trans"][6].AsFloat,
                PXSave.instance.saveJSON["characterform"]["HeroSheep"]["bodyD"]["trans"][7].AsFloat,
                PXSave.instance.saveJSON["characterform"]["HeroSheep"]["bodyD"]["trans"][8].AsFloat
                );

            // The foot decoration gets one sprite name, but each element of m_FtD has its own
            // transform record under the keys trans0, trans1 and so on. For example, with two
            // elements the loop reads trans0 and then trans1.
            HeroForm.m_HeroSheep.SetDecorate(PaperDollObj.Decorate.FootDecorate, PXSave.instance.saveJSON["characterform"]["HeroSheep"]["footD"]["pdname"]);
            for (int i = 0; i < HeroForm.m_HeroSheep.m_FtD.Length; i++)
            {
                HeroForm.m_HeroSheep.m_FtD[i].transform.localPosition = new Vector3(
                    PXSave.instance.saveJSON["characterform"]["HeroSheep"]["footD"]["trans" + i][0].AsFloat,
                    PXSave.instance.saveJSON["characterform"]["HeroSheep"]["footD"]["trans" + i][1].AsFloat,
                    PXSave.instance.saveJSON["characterform"]["HeroSheep"]["footD"]["trans" + i][2].AsFloat
                    );

                HeroForm.m_HeroSheep.m_FtD[i].transform.eulerAngles = new Vector3(
                    PXSave.instance.saveJSON["characterform"]["HeroSheep"]["footD"]["trans" + i][3].AsFloat,
                    PXSave.instance.saveJSON["characterform"]["HeroSheep"]["footD"]["trans" + i][4].AsFloat,
                    PXSave.instance.saveJSON["characterform"]["HeroSheep"]["footD"]["trans" + i][5].AsFloat
                    );

                HeroForm.m_HeroSheep.m_FtD[i].transform.localScale = new Vector3(
                    PXSave.instance.saveJSON["characterform"]["HeroSheep"]["footD"]["trans" + i][6].AsFloat,
                    PXSave.instance.saveJSON["characterform"]["HeroSheep"]["footD"]["trans" + i][7].AsFloat,
                    PXSave.instance.saveJSON["characterform"]["HeroSheep"]["footD"]["trans" + i][8].AsFloat
                    );
            }
        }
    }

    /// <summary>
    /// 創造欄杆
    /// </summary>
    public void ResetFence(string _WPNumber)
    {
        // The fence style names a folder. For example, _WPNumber "400" loads "Parfeb/Item/400/q1"
        // for the first group.
        foreach (SpriteRenderer _sr in m_FenceQ1)
        {
            _sr.sprite = Resources.Load<Sprite>("Parfeb/Item/" + _WPNumber + "/q1");
        }

        foreach (SpriteRenderer _sr in m_FenceQ2)
        {
            _sr.sprite = Resources.Load<Sprite>("Parfeb/Item/" + _WPNumber + "/q2");
        }

        foreach (SpriteRenderer _sr in m_FenceQ4)
        {
            _sr.sprite = Resources.Load<Sprite>("Parfeb/Item/" + _WPNumber + "/q4");
        }

        foreach (SpriteRenderer _sr in m_FenceQ5)
        {
            _sr.sprite = Resources.Load<Sprite>("Parfeb/Item/" + _WPNumber + "/q5");
        }

        foreach (SpriteRenderer _sr in m_FenceQ6)
        {
            _sr.sprite = Resources.Load<Sprite>("Parfeb/Item/" + _WPNumber + "/q6");
        }

        foreach (SpriteRenderer _sr in m_FenceQ7)
        {
            _sr.sprite = Resources.Load<Sprite>("Parfeb/Item/" + _WPNumber + "/q7");
        }

        foreach (SpriteRenderer _sr in m_FenceQ8)
        {
            _sr.sprite = Resources.Load<Sprite>("Parfeb/Item/" + _WPNumber + "/q8");
        }

        foreach (SpriteRenderer _sr in m_FenceQ9)
        {
            _sr.sprite = Resources.Load<Sprite>("Parfeb/Item/" + _WPNumber + "/q9");
        }

        foreach (SpriteRenderer _sr in m_FenceQ10)
        {
            _sr.sprite = Resources.Load<Sprite>("Parfeb/Item/" + _WPNumber + "/q10");
        }
    }

    /// <summary>
    /// 創造樹
    /// </summary>
    public void ResetTree(string _WPNumber)
    {
        foreach (SpriteRenderer _sr in m_Tree)
        {
            // Tree sprites always come from the folder "Parfeb/Item/300", and _WPNumber chooses
            // the file inside it.
            _sr.sprite = Resources.Load<Sprite>("Parfeb/Item/300/" + _WPNumber);
        }
    }

    /// <summary>
    /// 創造地圖裝備
    /// </summary>
    public void CreateEM(string _WPNumber, string _x, string _y, int _idx)
    {
        // The coordinates arrive as strings made by ToString in OpenMap and are parsed back here.
        // z is fixed at 1.
        Vector3 _pos = new Vector3(float.Parse(_x), float.Parse(_y), 1);
        // The prefab path is "Parfeb/Item/" followed by the number, and the instance goes into
        // slot _idx.
        HeroForm.m_EMObj[_idx] = (EquipmentMapEdit)Instantiate(Resources.Load<EquipmentMapEdit>("Parfeb/Item/" + _WPNumber), _pos, Quaternion.identity);
    }

    /// <summary>
    /// 創造神器裝備
    /// </summary>
    public void CreateSolEM(string _SOLName, int _idx)
    {
        // Only the first six characters of the name choose the prefab, so a name shorter than six
        // characters makes Substring throw. The object is spawned at Vector3.one and moved once a
        // valid spot is found.
        SoulEquipmentForm.m_SolEMObj[_idx] = (SoulEquipmentMapEdit)Instantiate(Resources.Load<SoulEquipmentMapEdit>("Parfeb/SolItem/" + _SOLName.Substring(0, 6)), Vector3.one, Quaternion.identity);
        Vector3 _pos = new Vector3(Random.Range(-9.5f, 9.46f), Random.Range(-0.99f, 8.5f));
        // A point is accepted only when it lies inside the SP polygon and outside the SOL polygon.
        // Candidates are redrawn from the same box until both tests pass.
        while (!MovePath.IsObjPosInSPPolygon(_pos) || MovePath.IsObjPosInSOLPolygon(_pos))
        {
            _pos = new Vector3(Random.Range(-9.5f, 9.46f), Random.Range(-0.99f, 8.5f));
        }

        SoulEquipmentForm.m_SolEMObj[_idx].transform.position = _pos;
        // Placed items are shrunk uniformly to 70 percent.
        SoulEquipmentForm.m_SolEMObj[_idx].transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        // OpenSheep is called only after the position and scale have been set.
        SoulEquipmentForm.m_SolEMObj[_idx].OpenSheep();
    }
}
