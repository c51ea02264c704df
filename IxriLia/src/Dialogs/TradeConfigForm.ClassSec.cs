/*
 * A nested pair of read-only values that holds a security code and its class code, both fixed at
 * construction.
 */
using IxriLia.Strategy;
using StrategyInterface;
using System.Windows.Forms;
using System.Web.Services.Description;

namespace IxriLia.Dialogs
{
	public partial class TradeConfigForm : Form
	{
		private class ClassSec
		{
			public string SecCode { get; }
			public string ClassCode { get; }
			/// <summary>
			/// Stores both arguments unchanged, with no null or empty checks.
			/// </summary>
			public ClassSec(string sec_code, string class_code)
			{
				SecCode = sec_code;
				ClassCode = class_code;
			}
		}
	}
}
