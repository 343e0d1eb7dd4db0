// Stand-in for the Prime31 Android plugin: the review prompt writes its title and message to the log.
// The device's dialog is not rebuilt.
namespace Prime31
{
    public static class EtceteraAndroid
    {
        public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isTest)
        {
            UnityEngine.Debug.Log("askForReview: " + title + " / " + message);
        }
    }
}
