// Stands in for the game server client's error reply.
namespace Garvevik {
	public class GarvevikWWWERROR {
		public string message;
		public bool show_alert;
		public string result_code;
		public string url;
	}
}
