namespace Talbedex
{
	public static class Security
	{
		/// <summary>
		/// Form key sent with promo code requests; the server's key is not part of the project.
		/// </summary>
		public const string kFormKey = "";
	}
}
