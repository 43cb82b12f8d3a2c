/*
 * Picks the game language and font: SetupLocalisation switches the LanguageManager to the system
 * language when supported, otherwise to en, and returns a font name for the system language;
 * GetString looks text up in the LanguageManager.
 */
using UnityEngine;

public class Localisation : ScriptableObject
{
	private LanguageManager _languageManager;
	
	public Localisation ()
	{
		_languageManager = LanguageManager.Instance;
	}
	
	//TWO: Sets up localisation
	public string SetupLocalisation(){
        
        if(LanguageManager.Instance.IsLanguageSupported(LanguageManager.Instance.GetSystemLanguage())){
            LanguageManager.Instance.ChangeLanguage(LanguageManager.Instance.GetSystemLanguage());
        }else{
            LanguageManager.Instance.ChangeLanguage("en");
        }				
		// The font follows the system language even when it was unsupported, so an unsupported
		// language gets English text and, unless its code is one listed below, Posterboy.
		return ChooseFont(LanguageManager.Instance.GetSystemLanguage());
   }
    //THREE: Get correct font for language
    string ChooseFont(string language){
    
        switch(language){
        case "en":
            return "Posterboy";
        case "es":
            return "Spanish";
        case "de":
            return "German";
        case "fr":
            return "French";
        case "it":
            return "Italian";
        case "ja":
            return "Japanese";
        case "ko":
            return "Korean";
        case "ru":
            return "Russian";
        case "zh-CHS":
            return "Chinese";
        default:
            return "Posterboy";
        }
    }
	
	public string GetString(string key){
		return _languageManager.GetString(key);
	}
    
    public string SystemLanguage(){
        return LanguageManager.Instance.GetSystemLanguage();
    }
}
