using System;
using UnityEngine;

public class CommonUtil
{
	public CommonUtil()
	{
	}

	public static void RateApp( string androidAppId, string iosAppId )
	{
		Application.OpenURL(string.Format ("market://details?id={0}", androidAppId));
    }

    /// <summary>
	/// Email To the specified email, subject and body.
	/// </summary>
	/// <param name="email">Email.</param>
	/// <param name="subject">Subject.</param>
	/// <param name="body">Body./// </param>
	public static void EmailTo( string email, string subject, string body )
	{
		subject = EscapeURL (subject);
		body = EscapeURL (body);
		Application.OpenURL ( "mailto:" + email + "?subject=" + subject + "&body=" + body );
	}

	private static string EscapeURL( string url )
	{
		// EscapeURL writes spaces as '+', which a mailto query does not read as a space, so they
		// become %20.
		return WWW.EscapeURL (url).Replace ("+", "%20");
	}
	
	// Time In seconds
	public static long CurrentTimeSeconds()
	{
		// Seconds since the Unix epoch in UTC; the integer division drops the sub-second part.
		TimeSpan span = (DateTime.Now.ToUniversalTime() - Jan1st1970);
		long seconds = span.Ticks / TimeSpan.TicksPerSecond;
		return seconds;
	}
	private static readonly DateTime Jan1st1970 = new DateTime
		(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
}
