/*
 * One intro screen step with images, title, description and last-step data; the constructor
 * presets the skip text and an empty LastDescription.
 */
namespace ObriMex.Models
{
    public class Step
    {
        public string Image { get; set; }
        public string LoadingImage { get; set; }
        public string StepTitle { get; set; }
        public string StepDescription { get; set; }

        public string SkipIntroText { get; set; }

        public bool IsLast { get; set; }

        public string LastDescription { get; set; }

        public Step()
        {
            SkipIntroText = "Saltar Intro";
            LastDescription = string.Empty;
        }
    }
}
