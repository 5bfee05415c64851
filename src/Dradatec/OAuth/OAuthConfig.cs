/*
 * Holds a version string and a year string as public compile-time constants.
 */
namespace Dradatec.OAuth
{
	using System;
	
	
	public class OAuthConfig
	{
		
		public const string Version = "1.0.0.2";
		
		public const string Veryear = "2018";
	}
}
