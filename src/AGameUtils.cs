using UnityEngine;

public class AGameUtils
{
	public static string moreAppsUrl = "market://search?q=pub:Publisher";
	public static string feedbackUrl = "mailto:?subject=Feedback";

	// Opens the store's page of the publisher's apps.
	public static void moreAppsLink()
	{
		Application.OpenURL(moreAppsUrl);
	}

	public static void SendFeedbackMail()
	{
		Application.OpenURL(feedbackUrl);
	}
}
