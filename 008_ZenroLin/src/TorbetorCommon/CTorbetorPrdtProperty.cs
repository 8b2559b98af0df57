/*
 * Fixed state-variable names, used both as keys in UPDATE_RESULTS.StateVariables_O and as
 * displayed labels, plus the display label for each product type.
 */
namespace ZenroLin.TorbetorCommon
{
	public class CTorbetorPrdtProperty
	{
		public static string S_State_s = "State";

		public static string S_Type_s = "Product Type";

		public static string S_SerialNumber_s = "SN";

		public static string S_SoftRev_s = "Soft. Rev.";

		public static string S_AgentSoftRev_s = "Agent Soft. Rev.";

		public static string S_MgPrdtDescrption_s = "Custom Name";

		/// <summary>
		/// Only the Srv types, SrvGX included, have hand-written labels, so SrvXT4U gives "XT2 4U";
		/// every other value uses the enum name, so SqlServer gives "SqlServer" and an undefined
		/// number such as 9999 gives "9999".
		/// </summary>
		public static string S_TorbetorPdrtTypeToString(TorbetorPdrtType _TorbetorPdrtType_e)
		{
			// The default branch always assigns, so this empty start value is never returned.
			string text = "";
			switch (_TorbetorPdrtType_e)
			{
			case TorbetorPdrtType.SrvXL6U:
				text = "XL2 6U";
				break;
			case TorbetorPdrtType.SrvXT4U:
				text = "XT2 4U";
				break;
			case TorbetorPdrtType.SrvXT6U:
				text = "XT2 6U";
				break;
			case TorbetorPdrtType.SrvXS5U:
				text = "XS 5U";
				break;
			case TorbetorPdrtType.SrvXTnano:
				text = "XTnano";
				break;
			case TorbetorPdrtType.SrvXT2Plus:
				text = "XT2+";
				break;
			case TorbetorPdrtType.SrvNeXT:
				text = "NeXT";
				break;
			case TorbetorPdrtType.SrvXT34U:
				text = "XT3 4U";
				break;
			case TorbetorPdrtType.SrvXT36U:
				text = "XT3 6U";
				break;
			case TorbetorPdrtType.SrvXS6U:
				text = "XS 6U";
				break;
			case TorbetorPdrtType.SrvXSnano:
				text = "XSnano";
				break;
			case TorbetorPdrtType.SrvXS4U:
				text = "XS 4U";
				break;
			case TorbetorPdrtType.SrvXS36U:
				text = "XS3 6U";
				break;
			case TorbetorPdrtType.SrvXS34U:
				text = "XS3 4U";
				break;
			case TorbetorPdrtType.SrvXT4K:
				text = "XT4K";
				break;
			case TorbetorPdrtType.SrvXS4K:
				text = "XS4K";
				break;
			case TorbetorPdrtType.SrvXTVia:
				text = "XT-Via";
				break;
			case TorbetorPdrtType.SrvXSVia:
				text = "XS-Via";
				break;
			case TorbetorPdrtType.SrvGX:
				text = "GX";
				break;
			case TorbetorPdrtType.SrvXTGo:
				text = "XT- GO";
				break;
			case TorbetorPdrtType.SrvXTGoSSM:
				text = "XT- GO-SLSM";
				break;
			default:
				text = _TorbetorPdrtType_e.ToString();
				break;
			}
			return text;
		}
	}
}
