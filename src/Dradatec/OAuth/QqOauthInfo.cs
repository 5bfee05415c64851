/*
 * Defines one object type with eight string properties and one integer property, MemberID. Each
 * property is paired by name with a private field. The string properties cover an access token, an
 * open ID, a client ID and profile values such as nickname, picture URL, gender, province and
 * city.
 */
namespace Dradatec.OAuth
{
	public class QqOauthInfo
	{
		
		private string _access_token;
		
		private string _openid;
		
		private string _client_id;
		
		private string _nickname;
		
		private string _figureurl;
		
		private string _gender;
		
		private string _province;
		
		private string _city;
		
		/// <summary>
		/// This is the only non-string field, and as an int it defaults to 0 rather than null.
		/// </summary>
		private int _MemberID;
		
		public string access_token
		{
			get
			{
				return default(string);
			}
			set
			{
			}
		}
		
		public string openid
		{
			get
			{
				return default(string);
			}
			set
			{
			}
		}
		
		public string client_id
		{
			get
			{
				return default(string);
			}
			set
			{
			}
		}
		
		public string nickname
		{
			get
			{
				return default(string);
			}
			set
			{
			}
		}
		
		public string figureurl
		{
			get
			{
				return default(string);
			}
			set
			{
			}
		}
		
		public string gender
		{
			get
			{
				return default(string);
			}
			set
			{
			}
		}
		
		public string province
		{
			get
			{
				return default(string);
			}
			set
			{
			}
		}
		
		public string city
		{
			get
			{
				return default(string);
			}
			set
			{
			}
		}
		
		public int MemberID
		{
			get
			{
				return default(int);
			}
			set
			{
			}
		}
	}
}
