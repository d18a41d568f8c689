/*
 * Tracks whether the welcome tutorial was seen through the WelcomeTutorialSeen preference and
 * builds its fixed three steps. Once the flag is set to true, nothing here sets it back.
 */
using ObriMex.Models;
using ObriMex.Utils;

namespace ObriMex.Managers
{
	public class WelcomeTutorialManager : IWelcomeTutorialManager
	{
		private IAppPreferences appPreferences;

		public WelcomeTutorialManager(IAppPreferences appPref)
		{
			appPreferences = appPref;
		}

		public bool WelcomeTutorialSeen { get => appPreferences.WelcomeTutorialSeen; }

		public void WelcomeTutotial_MarkAsWatched()
		{
			appPreferences.WelcomeTutorialSeen = true;
		}

		public WelcomeTutorialSteps GetSteps()
		{
			// A new collection is built on each call. The third step is the only one marked IsLast
			// and the only one with a LastDescription.
			return new WelcomeTutorialSteps()
			{
				new Step (){ Image ="nuevoDiseno.gif", LoadingImage = "nuevoDiseno_pic.png", StepTitle = "Bienvenido a la nueva\nApp Mi Cybeno", StepDescription = "Porque lo pediste, nos renovamos para hacer tu experiencia mejor y más sencilla." },
				new Step (){ Image ="saldo.gif", LoadingImage = "saldo_pic.png", StepTitle = "Controlá tus gastos", StepDescription = "No importa dónde estés, podés saber tu saldo y consultar el monto de tu factura, además de pagarla en línea."},
				new Step (){ Image ="recarga.gif", LoadingImage = "recarga_pic.png", StepTitle = "Compartí tus mejores momentos", StepDescription = "Si te estás quedando sin saldo, recargá o comprá paquetes vía App, ¡es muy fácil!", IsLast = true, LastDescription = "Navegar por la App es gratis y no consume datos." },
			};
		}
	}
}
