/// <summary>
/// Holds the analytics client the levels report to.
/// </summary>
public static class Analytics
{
	public static AnalyticsClient gua = new AnalyticsClient();
}
