/*
 * Event arguments carrying one response message, held read-only after construction.
 */
using System;

namespace QuikLuaConnector
{
	internal class ResponseMessageEventArgs : EventArgs
	{
		private readonly IResponseMessage message;

		public ResponseMessageEventArgs(IResponseMessage message)
		{
			this.message = message;
		}

		public IResponseMessage Message => message;
	}
}
