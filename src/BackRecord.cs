/*
 * Keeps a stack of visited page types for back navigation; a push equal to the top is skipped, and
 * reading an empty stack yields TitlePage from PopBackRecord or None from Peak instead of
 * throwing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BackRecord : ScriptableObject
{
	// recording stack which keeps the order of the pages.
	Stack<AB2PageType> backRecordOrder = new Stack<AB2PageType>();
	
	public BackRecord ()
	{
	}
	
	public void AddBackRecord(AB2PageType newRecord){
		try{
			// Peek throws on an empty stack; the empty catch lets the first record be pushed.
			if(newRecord == backRecordOrder.Peek())
				return;
		}catch{
		}
		
		backRecordOrder.Push(newRecord);
	}
	
	public AB2PageType PopBackRecord(){
		AB2PageType pageType;
		
		try{
			pageType = backRecordOrder.Pop();
		}catch{
			pageType = AB2PageType.TitlePage;
		}
		
		return pageType;
	}
	
	public AB2PageType Peak(){
		AB2PageType pageType;
		try{
			pageType = backRecordOrder.Peek();
		}catch{
			pageType = AB2PageType.None;
		}
		return pageType;
	}
	
	public void Clear(){
		backRecordOrder.Clear();
	}
	
	public bool DoesStackContain(AB2PageType contains){
		foreach(AB2PageType page in backRecordOrder){
			if(page.Equals(contains)){
				return true;
			}
		}
		
		return false;
	}
	
	
}
