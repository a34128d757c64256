/*
 * Builds floor lines and five warning markers around the player at wake-up and makes them follow
 * the current player along z. The markers are Blink components that this class steps each frame
 * and that SetBlinkEnable switches by index.
 */
using UnityEngine;
using System.Collections.Generic;
using Syrorex.Common;

public class PlayerLines : BaseBehaviourManual
{
    public Transform line;
    public Transform warning;
    public float zoffset = 2f;

    private List<Blink> list_warning_blink = new List<Blink>();

    protected override void DoAwake()
    {
        // The root goes to the origin first; assigning transform.parent keeps world position, so
        // with an unrotated, unscaled root the positions set before parenting become the copies'
        // offsets from the root.
        transformRef.XYZ(Vector3.zero);
        line.XYZ_L(new Vector3(0f, 0.05f, 0f));

        // Copies of the line sit at x -4 and 4 beside the original at 0.
        Transform tempLeftLine = GameObject.Instantiate(line, Vector3.zero, Quaternion.Euler(90f, 0f, 0f)) as Transform;
        tempLeftLine.XYZ_L(new Vector3(-4f, 0.05f, 0f));
        tempLeftLine.parent = transformRef;

        Transform tempRightLine = GameObject.Instantiate(line, Vector3.zero, Quaternion.Euler(90f, 0f, 0f)) as Transform;
        tempRightLine.localPosition = new Vector3(4f, 0.05f, 0f);
        tempRightLine.parent = transformRef;

        warning.XYZ_L(new Vector3(-4f, 0.05f, 3.3f));
        warning.parent = transformRef;
        list_warning_blink.Add(warning.GetComponent<Blink>());

        // List index 0 is the original warning at -4, and indexes 1 to 4 are the copies at -2, 0,
        // 2 and 4.
        for(int i = 0; i < 4; i++)
        {
            Transform tempWarning = GameObject.Instantiate(warning, Vector3.zero, warning.localRotation) as Transform;
            tempWarning.XYZ_L(new Vector3(i * 2 - 2f, 0.05f, 3.3f));
            tempWarning.parent = transformRef;
            list_warning_blink.Add(tempWarning.GetComponent<Blink>());
        }

        for (int i = 0; i < list_warning_blink.Count; i++)
        {
            list_warning_blink[i].SetOperation(false);
        }
    }

    protected override void DoStart()
    {
    }

    protected override void DoProcess()
    {
        for(int i = 0; i < list_warning_blink.Count; i++)
        {
            list_warning_blink[i].Process();
        }
    }

    protected override void DoLateProcess()
    {
        // Runs in the late pass so it uses this frame's player position; x and y stay 0 and z
        // trails the player by zoffset.
        Vector3 pos = InGameMain.Inst.CurPC.TransformRef.position;
        float z = pos.z - zoffset;
        transformRef.XYZ(0f, 0f, z);
    }

    public void SetBlinkEnable(int index, bool isEnable)
    {
        // Valid indexes are 0 to 4; any other throws from the List indexer.
        list_warning_blink[index].SetOperation(isEnable);
    }
}
