/*
 * After a successful internet check, opens a mail template with a feedback subject and a feedback
 * body built from an empty string.
 */
using UnityEngine;

public class FeedbackButon : AbstractButton
{
    protected override void ButtonAction()
    {
        InternetConnection.CheckConnection(InternetSuccesses, null, InternetConnection.LostInternetMessage.transition);
    }
    private void InternetSuccesses()
    {
        Transition();
    }

    private void Transition()
    {
        Feedback.OpenMailTemplate("support@studio.example", Feedback.GetFeedbackSubject(), Feedback.GetFeedbackBody(string.Empty));
    }
}
