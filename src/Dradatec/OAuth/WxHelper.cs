/*
 * Declares a public class in this namespace that has no members.
 */
namespace Dradatec.OAuth
{
	using System.Security.Cryptography;
	
	
	public class WxHelper
	{
	}
}
