using UnityEngine;

public class OpenLinks : MonoBehaviour
{
	public string moreGamesLink = "";
	public void RateUs()
	{
			// Each button opens a fixed store or web page through the platform's default handler.
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
	}
	public void OpenMoreGames()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
	}
	
	public void PrivacyPolicy()
	{
		Application.OpenURL("https://privacy.example/policy");
	}

}
