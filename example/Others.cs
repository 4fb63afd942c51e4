/*
 * Builds the five non-level scenes: animated menu characters, a six-model selector, an AR card
 * with its tracker pieces, a local reminder and a reward mail. Each gets a describe closure
 * reporting the state that Line prints after a wait. Card keeps its TrackableBehaviour for the
 * track command, and Mail keeps its MailHandler for the send command; Scene reads both through the
 * trackable and mail fields.
 */
using System.Net;
using System.Net.Http;
using UnityEngine;

/// <summary>
/// The menu, the model selector, the AR card, the reminder and the reward mail.
/// </summary>
public partial class Scene
{
    void Menu()
    {
        // Every character gets the same three clips, lasting 1.5, 2 and 2.5 seconds, and an
        // AnimationRandom with ID 0 to 5.
        string[] clips = { "Anim1", "Anim2", "Anim3" };
        float[] lengths = { 1.5f, 2, 2.5f };
        GameObject[] characters = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            characters[i] = new GameObject("Character" + i);
            Animation animation = characters[i].AddComponent<Animation>();
            for (int j = 0; j < 3; j++) animation.AddClip(new AnimationClip { length = lengths[j] }, clips[j]);
            characters[i].AddComponent<AnimationRandom>().ID = i;
        }
        describe = () =>
        {
            string shown = "";
            // Lists active characters with their current clip, joined by commas with the last one
            // trimmed; with none active it gives "shown: none".
            foreach (GameObject c in characters)
                if (c.activeSelf) shown += " " + c.name + " " + c.GetComponent<Animation>().clip.name + ",";
            return "shown:" + (shown == "" ? " none" : shown.TrimEnd(','));
        };
    }

    void Selector()
    {
        Controller controller = new GameObject("Selector").AddComponent<Controller>();
        controller.list = new GameObject[6];
        // Models are named 1 to 6 while the loop index runs 0 to 5.
        for (int i = 0; i < 6; i++) controller.list[i] = new GameObject("Model" + (i + 1));
        describe = () =>
        {
            string shown = "";
            foreach (GameObject model in controller.list)
                if (model.activeSelf) shown += " " + model.name;
            // Unlike Menu, an empty selection gives just "shown:".
            return "shown:" + shown;
        };
    }

    void Card()
    {
        GameObject camera = Make("ARCamera", 0, 0, null, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<WebCamBehaviour>();
        new GameObject("UserDefinedTargetBuilder").AddComponent<UserDefinedTargetBuildingBehaviour>();
        new GameObject("Word").AddComponent<WordBehaviour>();

        // The handler comes first, so it registers in Start before the tracker's first frame.
        GameObject card = new GameObject("Card");
        card.AddComponent<WireframeTrackableEventHandler>();
        trackable = card.AddComponent<TrackableBehaviour>();
        trackable.TrackableName = "Card";
        Make("VirtualButton", 2, 0, card.transform).AddComponent<VirtualButtonBehaviour>();
        GameObject model = Make("Model", 0, 0, card.transform);
        model.AddComponent<MeshRenderer>();
        model.AddComponent<Collider>();
        model.AddComponent<WireframeBehaviour>();

        GameObject preview = new GameObject("Preview");
        preview.AddComponent<MeshRenderer>();
        preview.AddComponent<MeshFilter>();
        preview.AddComponent<TurnOffBehaviour>();
        GameObject wordPreview = new GameObject("WordPreview");
        wordPreview.AddComponent<MeshRenderer>();
        Make("Text", 0, 0, wordPreview.transform).AddComponent<TextMesh>().text = "word";
        wordPreview.AddComponent<TurnOffWordBehaviour>();

        // The preview and the word preview count as gone only when both of their checked pieces
        // are missing; one alone left means "there".
        describe = () => string.Format("model: renderers {0}, colliders {1}, wireframes {2} | preview mesh {3} | word preview {4}",
            On(model.GetComponent<MeshRenderer>().enabled), On(model.GetComponent<Collider>().enabled), On(model.GetComponent<WireframeBehaviour>().enabled),
            preview.GetComponent<MeshRenderer>() == null && preview.GetComponent<MeshFilter>() == null ? "gone" : "there",
            wordPreview.GetComponent<MeshRenderer>() == null && wordPreview.transform.FindChild("Text") == null ? "gone" : "there");
    }

    static string On(bool on) { return on ? "on" : "off"; }

    void Push()
    {
        new GameObject("LocalPush").AddComponent<ManagerLocalPush>();
        // AndroidJavaObject.calls is static, and Scene.Load clears it, so the list holds only this
        // scene's calls.
        describe = () => AndroidJavaObject.calls.Count == 0 ? "nothing scheduled" : "scheduled: " + string.Join("; ", AndroidJavaObject.calls);
    }

    /// <summary>
    /// The endpoint stand-in answers for the mail server, reached through the HTTP proxy setting.
    /// </summary>
    void Mail()
    {
        endpoint = new MailEndpoint();
        // DefaultProxy is process-wide for HttpClient, so requests through HttpClient that set no
        // proxy of their own go to the endpoint's address.
        HttpClient.DefaultProxy = new WebProxy(endpoint.Address);
        mail = new MailHandler();
        // The result prints as "true" or "false" once finishMail has run.
        describe = () => "mail result " + (mail.result == null ? "none yet" : mail.result.ToString().ToLower()) + " | endpoint received " + endpoint.received.Count;
    }
}

/// <summary>
/// The caller of SendEmail: it is told whether the card mail went out.
/// </summary>
public class MailHandler : iMandrillApi
{
    public bool? result;

    public void finishMail(bool success)
    {
        result = success;
    }
}
