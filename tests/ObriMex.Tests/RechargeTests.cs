/*
 * Checks the top-up paths through the phone: an SOS advance, a charge on the next bill, card
 * payments for the own line or another line, typed amount limits, remembered numbers, and adding
 * and deleting cards. Cards are added by sending the server's card page address with the typed
 * form as its query, the way the add-card web popup would load it. Results are checked on the
 * returned screens and in the backend log.
 */
namespace ObriMex.Tests;

public class RechargeTests
{
    /// <summary>From home to the card list of a top-up of the own line by a preset amount.</summary>
    private static void ToCards(Phone phone)
    {
        phone.Tap("Recargar");
        phone.Tap("Con tarjeta");
        phone.Tap("$ 100");
        Assert.Contains("page PaymentCardsView", phone.Tap("Continuar"));
    }

    /// <summary>The add-card popup's form sent to the server's page, with the card typed there.</summary>
    private static string AddCard(Phone phone, Backend backend, string typed = "cardNumber=4111111111111111&expiry=12/30")
    {
        // The add-card popup must be open before the form result is sent, since the web command
        // acts on that popup's page.
        Assert.Contains("popup PaymentAddCardView", phone.Tap("Agregar tarjeta"));
        // The typed query stands for the form filled in on the server's card page, and the screen
        // printed after loading it is returned.
        return phone.Send($"web {backend.Url}/pagos/tarjeta?{typed}");
    }

    [Fact]
    public void SosAdvanceIsPostedAndASecondOneIsRefused()
    {
        using var backend = new Backend();
        using var phone = backend.SignedIn("093123450");
        phone.Tap("Recargar");
        phone.Tap("Adelanto SOS");
        phone.Tap("$ 50");
        Assert.Contains("Te confirmaremos por SMS cuando tu adelanto SOS esté acreditado.", phone.Tap("Confirmar"));
        phone.Tap("Cerrar.png");
        // A second advance is refused, and the log still holds only the first $50 advance.
        phone.Tap("$ 100");
        Assert.Contains("No pudimos acreditar tu adelanto", phone.Tap("Confirmar"));
        Assert.Contains("SOS advance SOS50 for 093123450: balance $200, owed $50", backend.Log);
    }

    [Fact]
    public void RechargeOnTheNextBillGoesThroughTheCreditExtension()
    {
        using var backend = new Backend();
        using var phone = backend.SignedIn("094123456");
        phone.Tap("Recargar");
        phone.Tap("En factura");
        phone.Tap("$ 200");
        Assert.Contains("Te confirmaremos por SMS cuando tu recarga esté acreditada.", phone.Tap("Confirmar"));
        // A bill top-up of $200 goes through the credit extension, which the log records with its
        // code and the resulting balance.
        Assert.Contains("Credit extension EXT200 for 094123456: balance $356", backend.Log);
    }

    [Fact]
    public void TopsUpTheOwnLineWithATypedAmountAndACardThatAsksForItsCvv()
    {
        using var backend = new Backend();
        using var phone = backend.SignedIn("093123450");
        phone.Tap("Recargar");
        phone.Tap("Con tarjeta");
        // An amount typed in the free field is used instead of a preset button.
        phone.Type("Otro monto", "150");
        phone.Tap("Continuar");
        AddCard(phone, backend, "cardNumber=5555555555554444&expiry=12/30");
        // Tapping this masked card opens the CVV popup before the payment continues.
        Assert.Contains("popup PaymentCardCvvView", phone.Tap("555555******4444"));
        phone.Type("CVV", "123");
        var confirmation = phone.Tap("Verificar");
        Assert.Contains("\"$150\"", confirmation);
        Assert.Contains("image imgMastercard.png", confirmation);
        var home = phone.Tap("Confirmar");
        Assert.Contains("page MainView", home);
        Assert.Contains("Recargaste $150 al número 093123450.", home);
        // Home then shows the confirmation message for $150 and the new balance.
        Assert.Contains("\"300\"", home);
    }

    [Fact]
    public void ACardPaymentTheServerRefusesShowsTheErrorPopup()
    {
        using var backend = new Backend();
        using var phone = backend.SignedIn("093123450");
        ToCards(phone);
        AddCard(phone, backend, "cardNumber=5555555555554444&expiry=12/30");
        phone.Tap("555555******4444");
        // A two-digit CVV gets past the phone but is refused by the server, so no recharge appears
        // in the log.
        phone.Type("CVV", "12");
        phone.Tap("Verificar");
        Assert.Contains("No pudimos procesar tu compra.", phone.Tap("Confirmar"));
        Assert.DoesNotContain("Recharge of", backend.Log);
    }

    /// <summary>
    /// The quoted button text ends in a newline in the enabled case, so a line with "(disabled)"
    /// after the label can't match. 19 leaves the button disabled and 20 enables it.
    /// </summary>
    [Theory]
    [InlineData("19", "button \"Continuar\" (disabled)")]
    [InlineData("20", "button \"Continuar\"\n")]
    public void ATypedAmountMustReachTheMinimum(string amount, string button)
    {
        using var backend = new Backend();
        using var phone = backend.SignedIn("093123450");
        phone.Tap("Recargar");
        phone.Tap("Con tarjeta");
        Assert.Contains(button, phone.Type("Otro monto", amount));
    }

    [Fact]
    public void TopsUpAnotherLineAndOffersItsNumberAgainAfterARestart()
    {
        using var backend = new Backend();
        string home;
        using (var phone = backend.SignedIn("094123457"))
        {
            home = phone.Home;
            phone.Tap("SERVICIOS");
            phone.Tap("Recargar otro Cybeno");
            // A number beginning 091 leaves Continuar disabled, while one beginning 093 enables
            // it.
            Assert.Contains("button \"Continuar\" (disabled)", phone.Type("Número de móvil", "091123456"));
            Assert.Contains("button \"Continuar\"\n", phone.Type("Número de móvil", "093123456"));
            phone.Tap("Continuar");
            phone.Tap("$ 100");
            phone.Tap("Continuar");
            AddCard(phone, backend);
            // The confirmation for a card payment to another line shows the target number.
            Assert.Contains("\"093123456\"", phone.Tap("411111******1111"));
            Assert.Contains("Recargaste $100 al número 093123456.", phone.Tap("Confirmar"));
            Assert.Contains("Recharge of $100 to 093123456 paid by 094123457 with 411111******1111: balance $256", backend.Log);
        }
        // The new phone reuses the Home folder and is already signed in. The number recharged
        // before is offered as a tappable entry, and tapping it fills the field and enables
        // Continuar.
        using var again = new Phone(backend, home);
        again.Tap("SERVICIOS");
        again.Tap("Recargar otro Cybeno");
        Assert.Contains("button \"Continuar\"\n", again.Tap("093123456"));
    }

    [Fact]
    public void KeepsTheLastThreeNumbersRechargedToOthers()
    {
        using var backend = new Backend();
        using var phone = backend.SignedIn("094123457");
        phone.Tap("SERVICIOS");
        phone.Tap("Recargar otro Cybeno");
        // Each number is typed and continued, then back returns to the entry screen, so four
        // numbers are recorded in this order.
        foreach (var number in new[] { "093000001", "093000002", "093000003", "093000004" })
        {
            phone.Type("Número de móvil", number);
            phone.Tap("Continuar");
            phone.Send("back");
        }
        // Back leaves the screen; reopening it shows only the latest three: 093000001 is dropped
        // and 093000002 through 093000004 are kept.
        phone.Send("back");
        var screen = phone.Tap("Recargar otro Cybeno");
        Assert.DoesNotContain("093000001", screen);
        Assert.Contains("\"093000002\"", screen);
        Assert.Contains("\"093000004\"", screen);
    }

    [Fact]
    public void AddsACardAfterTheServerRefusedOne()
    {
        using var backend = new Backend();
        using var phone = backend.SignedIn("093123450");
        ToCards(phone);
        // A form without an expiry date is refused with a retry message, and the next full form
        // adds the card, closes the popup and lists the masked number.
        Assert.Contains("No pudimos agregar tu tarjeta. Intentalo de nuevo.", AddCard(phone, backend, "cardNumber=4111111111111111"));
        var cards = AddCard(phone, backend);
        Assert.Contains("page PaymentCardsView", cards);
        Assert.DoesNotContain("popup", cards);
        Assert.Contains("411111******1111", cards);
    }

    [Fact]
    public void DeletesACard()
    {
        using var backend = new Backend();
        using var phone = backend.SignedIn("093123450");
        ToCards(phone);
        AddCard(phone, backend);
        // The delete icon asks for confirmation first; afterwards the list no longer holds the
        // card, but adding a card is still offered.
        Assert.Contains("¿Eliminar tarjeta?", phone.Tap("icBorrar"));
        var cards = phone.Tap("Si, eliminar");
        Assert.DoesNotContain("411111******1111", cards);
        Assert.Contains("Agregar tarjeta", cards);
    }

    [Fact]
    public void TheRefusedAdvanceOpensTheWebRechargePageOfTheSettings()
    {
        using var backend = new Backend();
        using var phone = backend.SignedIn("093123450");
        phone.Tap("Recargar");
        phone.Tap("Adelanto SOS");
        phone.Tap("$ 50");
        phone.Tap("Confirmar");
        phone.Tap("Cerrar.png");
        phone.Tap("$ 50");
        phone.Tap("Confirmar");
        // The refusal popup offers a card top-up that opens the recharge web page.
        var page = phone.Tap("Recargar con tarjeta");
        Assert.Contains("page RechargeWebView", page);
        Assert.DoesNotContain("popup", page);
        // AppSettings_Release has no recharge wrapper address: the page waits with its indicator.
        Assert.Contains("(busy)", page);
        // No WEB note is printed, so the page never loads an address.
        Assert.DoesNotContain("WEB ", page);
    }
}
