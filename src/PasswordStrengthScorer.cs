namespace SecureDataOrganizerApp
{
	/// <summary>
	/// The kinds of characters a password is made of; the same sets RandomPasswordGenerator2
	/// draws from.
	/// </summary>
	static class PasswordStrengthScorer
	{
		public static readonly char[] LOWERCASE_LETTERS		= "abcdefghijklmnopqrstuvwxyz".ToCharArray ( );
		public static readonly char[] UPPERCASE_LETTERS		= "ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray ( );
		public static readonly char[] NUMBERS				= "0123456789".ToCharArray ( );
		public static readonly char[] SPECIAL_CHARACTERS	= "`~!@#$%^&*()-_=+[]{}\\|;:'\",<.>/?".ToCharArray ( );
	}	//end of class PasswordStrengthScorer
}	//end of namespace SecureDataOrganizerApp
