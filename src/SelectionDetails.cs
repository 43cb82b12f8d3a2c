/*
 * Wraps one entry of the selection JSON, keeping Description as a string and converting Price to
 * text; the object must be a dictionary that holds both keys.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelectionDetails
{
    public SelectionDetails (object jsonObject)
    {
        Dictionary<string,object> selectionDic = jsonObject as Dictionary<string,object>;
        
        Description = selectionDic["Description"] as string;
        Price = selectionDic["Price"].ToString();
    }

    public string Description{get;set;}
    public string Price{get;set;}
}
