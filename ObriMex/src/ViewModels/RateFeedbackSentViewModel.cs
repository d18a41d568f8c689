namespace ObriMex.ViewModels
{
    /// <summary>
    /// Thank-you popup shown after the feedback mail is sent; it only closes (CloseCommand).
    /// </summary>
    public class RateFeedbackSentViewModel : BasePopupViewModel
    {
    }
}
