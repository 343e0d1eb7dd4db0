/*
 * Unity component that shows a localized app-review request when it starts.
 */
using Prime31;

public class Review : UnityEngine.MonoBehaviour {

	float _timer;
	bool _showedAskForReview;

	void Start() {
		AskForReview();
	}

	void AskForReview() {

		// Title and message text are looked up by key through Language.
		EtceteraAndroid.askForReview (2, 1, 1, Language.Get("REVIEW_HELLO"), Language.Get("REVIEW_TEXT_GOOGLE"), false);
	}

}
