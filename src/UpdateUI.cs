/*
 * Keeps a "label:value" Text in sync with the lives count. It reads the count from PlayerPrefs at
 * start, then takes LivesPublisher messages with id 0 while the component is enabled.
 */
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class UpdateUI : MonoBehaviour
{

    public CompositeDisposable disposables;
    Text livesText;

    void Start()
    {
        livesText = GetComponent<Text>();
        int lives=PlayerPrefs.GetInt("lives");
        if(lives!=0)
            UpdateLives(lives);
        Debug.Log(lives);
    }

    void OnEnable()
    {
        // A new container is made on each enable because OnDisable disposes the previous one and
        // its subscription.
        disposables = new CompositeDisposable();

        MessageBroker.Default
            .Receive<LivesPublisher>()
            .Where(msg => msg.id == 0)
            .Subscribe(msg =>
            {
                Debug.Log("Lives from publisher: " + msg.lives);
                UpdateLives(msg.lives);
            })
            .AddTo(disposables);
    }

    void OnDisable()
    {
        if (disposables != null)
            disposables.Dispose();
    }

    void UpdateLives(int lives)
    {
        // For example, "Lives:3" with 5 becomes "Lives:5". Any text after a second colon is
        // dropped.
        string[] pieces = livesText.text.Split(':');
        pieces[1] = lives.ToString();
        livesText.text = pieces[0] + ":" + pieces[1];
    }

}
