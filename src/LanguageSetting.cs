/*
 * Holds every UI string for one language code. The constructor stores the code and fills the
 * strings at once.
 */
using UnityEngine;

public  class LanguageSetting {
	public string langCode;
	public string
	menuAppName,
	menuStartGame,
	menuSetting,
	menuQuit,

	dialogPauseSetting,
	dialogLanguage,
	dialogEnglish,
	dialogTurkish,
	dialogGerman,
	dialogPortuguese,
	dialogSelectLevel,
	dialogLoading,
	dialogYouFail,
	dialogLevelUp,
	dialogTimeIsUp,
	level,
	coin;
	

	/// <summary>
	/// With this constructor every string stays null until ChangeLanguage is called.
	/// </summary>
	public LanguageSetting(){}
	public LanguageSetting (string pLangCode)
	{
		langCode = pLangCode;
		ChangeLanguage ();
	}








	/// <summary>
	/// English text is assigned first and then overwritten for "tr", "de" and "pt". Any other code,
	/// including an empty one, keeps English. Field names stay the same across languages, so
	/// callers such as GameController read the same member whatever the language.
	/// </summary>
	public void  ChangeLanguage()
	{
		menuAppName="DROP BALL";
		menuStartGame="START GAME";
		menuSetting="SETTING";
		menuQuit="QUIT";

		dialogPauseSetting="PAUSE/SETTING";
		dialogLanguage="LANGUAGE";
		dialogEnglish="ENGLISH";
		dialogTurkish="TURKISH";
		dialogGerman="GERMAN";
		dialogPortuguese="PORTUGUESE";

		dialogSelectLevel="SELECT LEVEL";

		dialogLoading="LOADING...";
		dialogYouFail="YOU FAIL!";
		dialogLevelUp="LEVEL UP!";
		dialogTimeIsUp="TIME IS UP!";

		level="Level";
		coin="Coin";
		// Codes are compared exactly, so the code must already be trimmed and lower case.
		if (langCode == "tr") {
				menuAppName="TOPU DELİĞE YUVARLA";
				menuStartGame="OYNU BAŞLAT";
				menuSetting="AYARLAR";
				menuQuit="ÇIKIŞ";

				dialogPauseSetting="DURDUR/AYARLAR";
				dialogLanguage="DİL";
				dialogEnglish="İNGİLİZCE";
				dialogTurkish="TÜRKÇE";
				dialogGerman="ALMANCA";
				dialogPortuguese="PORTEKİZCE";

				dialogSelectLevel="BÖLÜM SEÇ";

				dialogLoading="YÜKLENİYOR...";
				dialogYouFail="KAYBETTİN!";
				dialogLevelUp="GEÇTİN!";
				dialogTimeIsUp="SÜRE DOLDU!";
				level="Bölüm";
				coin="Para";
		} else if (langCode == "de") {
				menuAppName="TROPFEN BALL";
				menuStartGame="SPIEL BEGINNEN";
				menuSetting="RAHMEN";
				menuQuit="VERLASSEN";

				dialogPauseSetting="PAUSE/RAHMEN";
				dialogLanguage="SPRACHE";
				dialogEnglish="ENGLISCH";
				dialogTurkish="TÜRKISCH";
				dialogGerman="DEUTSCHE";
				dialogPortuguese="PORTUGIESISCH";

				dialogSelectLevel="STUFE AUSWÄHLEN";

				dialogLoading="WIRD GELADEN...";
				dialogYouFail="DU SCHEITERST!";
				dialogLevelUp="AUFLEVELN!";
				dialogTimeIsUp="ZEIT IST UM!";
				level="Niveau";
				coin="Münze";
		} else if (langCode == "pt") {
				menuAppName="Soltar Bola";
				menuStartGame="COMEÇAR O JOGO";
				menuSetting="CONFIGURAÇÃO";
				menuQuit="SAIR";

				dialogPauseSetting="PAUSA/CONFIGURAÇÃO";
				dialogLanguage="LÍNGUA";
				dialogEnglish="INGLÊS";
				dialogTurkish="TURCO";
				dialogGerman="ALEMÃO";
				dialogPortuguese="PORTUGUÊS";

				dialogSelectLevel="SELECIONE O NÍVEL";

				dialogLoading="CARREGANDO...";
				dialogYouFail="VOCÊ FALHOU!";
				dialogLevelUp="UPAR!";
				dialogTimeIsUp="O TEMPO ACABOU!";
				level="Nível";
				coin="Moeda";
		}
	}


}
