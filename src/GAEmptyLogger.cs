/// <summary>
/// Implements IGALogger with empty bodies, so every log call it receives is discarded.
/// </summary>
public class GAEmptyLogger :IGALogger {
	public void log(string data){}
	public void logStartRequest(string url){}
	public void logSuccessfulRequest(string url){}
	public void logFailedRequest(string url, string error){}
}
