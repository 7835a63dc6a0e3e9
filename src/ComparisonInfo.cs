/*
 * Brings the Box list into line with DCIM. Entries found only in DCIM are appended to Box, and
 * then entries found only in Box are removed. Start and ComInfoName run the same steps, and
 * ComInfoName also reports whether the pass ran.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class ComparisonInfo : MonoBehaviour
{

    IList<string> DCIM = new List<string>();
    IList<string> Box = new List<string>();
    IList<string> temList;

    void Start()
    { 
        // The sync runs only when the counts differ. Example: DCIM {a,b,c} and Box {b,d} gives Box
        // {b,d,a,c} after the adds, then {b,a,c} after the removal.
        if (DCIM.Count != Box.Count)
        {
            IList<string> temList = DCIM.Except(Box).ToList();
            for (int i = 0; i < temList.Count; i++)
            {
                Box.Add(temList[i]);
            }
            temList = null;
            temList = Box.Except(DCIM).ToList(); ;
            for (int i = 0; i < temList.Count; i++)
            {
                Box.Remove(temList[i]);
            }
        }
    }


    /// <summary>
    /// Returns true when a sync pass ran and false when the counts already matched.
    /// </summary>
    bool ComInfoName()
    { 
        if (DCIM.Count != Box.Count)
        {
            IList<string> temList = DCIM.Except(Box).ToList();
            for (int i = 0; i < temList.Count; i++)
            {
                Box.Add(temList[i]);
            }
            temList = null;
            temList = Box.Except(DCIM).ToList();
            for (int i = 0; i < temList.Count; i++)
            {
                Box.Remove(temList[i]);
            }
            return true;
        }
        return false;
    }

    void CreatSprite(string path)
    {
      
    }

    void DeleSprit(string Path)
    { 
      
    }

    void Update()
    {

    }
}
