/*
 * Opens the rating, more-games and privacy pages through Application.OpenURL, using links held in
 * ProductInfo.
 */
using UnityEngine;

public class OpenLinks : MonoBehaviour
{
	public string moreGamesLink = "";
	public void RateUs()
	{
			Application.OpenURL(ProductInfo.LinkRateUs);
	}
	public void OpenMoreGames()
	{
		Application.OpenURL(ProductInfo.LinkMoreGames);
	}
	
	public void PrivacyPolicy()
	{
		Application.OpenURL(ProductInfo.LinkPrivacyPolicy);
	}

}
