// Stand-in for the native share plug-in (e-mail and WhatsApp): prints what it would send.
using UnityEngine;

public static class BBSendWU
{
	public static void SendEmail(string to, string subject, string body)
	{
		Debug.Log("BBSendWU.SendEmail to: " + to + " subject: " + subject + " body: " + body);
	}

	public static void sendWAMessage(string subject, string body)
	{
		Debug.Log("BBSendWU.sendWAMessage subject: " + subject + " body: " + body);
	}
}
