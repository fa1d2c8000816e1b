using System.Globalization;
using System.Resources;

namespace eMill.Resources
{
	public class Resource
	{
		/// <summary>
		/// Base name must match the embedded resources manifest name.
		/// </summary>
		private static readonly ResourceManager Manager = new ResourceManager("eMill.Resources.Resource", typeof(Resource).Assembly);

		public static string GetString(string name)
		{
			// Culture is read per call; unknown names return null.
			return Manager.GetString(name, CultureInfo.CurrentUICulture);
		}
	}
}
