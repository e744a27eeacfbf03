using System;

namespace Cyvanix.AppSteroid.Models
{
	/// <summary>
	/// The error handed to callbacks. Code is an HTTP status, one of the WWWRunner's own codes
	/// (6 no network, 13 timeout) or an ErrorCode value; Message is the server's response text
	/// or the ErrorCode's name.
	/// </summary>
	public class Error
	{
		public enum ErrorCode
		{
			Unknown = 0,
			NotInitialized = 1,
			NotSignUp = 2,
			NotLogIn = 3,
			InvalidParameters = 4,
			TextTooLong = 5,
			NetworkNotReachable = 6,
			ContainsInappropriateKeyword = 7,
			YoutubeUploadingFailed = 8,
			InvalidJson = 9,
			WWWTimeout = 13,
		}

		public int Code { get; protected set; }
		public string Message { get; protected set; }

		public Error(int code, string text)
		{
			Code = code;
			Message = text;
		}

		public Error(ErrorCode code) : this((int)code, code.ToString())
		{
		}

		public override string ToString()
		{
			return "Error " + Code + ": " + Message;
		}
	}
}
