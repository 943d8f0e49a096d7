/*
 * Loads build-index scene 1 in the background as soon as Start runs and holds its activation. A
 * smoothed percentage on a label and slider climbs to 100, then the code waits one second and
 * activates the scene. A second coroutine shows the raw percentage without smoothing.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneLoader : MonoBehaviour
{

    [SerializeField] float test;
    [SerializeField] TextMeshProUGUI Text;
    [SerializeField] Slider LoadingBar;

    void Start()
    {
        StartCoroutine(ChangeSceneAsync());
    }



    #region LoadWithAnimation
    IEnumerator ChangeSceneAsync()
    {
        AsyncOperation op = SceneManager.LoadSceneAsync(1);
        op.allowSceneActivation = false;

        float realPercentage = 0f;
        float visiblePercentage = 0f;

        yield return new WaitForSeconds(1);

        while (visiblePercentage < 100)
        {
            // Progress stops at 0.9 while activation is held, so dividing by 0.9 maps it to 0 to
            // 100; for example, 0.45 becomes 50.
            realPercentage = (float)(op.progress / 0.9 * 100);

            if (visiblePercentage < realPercentage)
            {
                // The step is at least 10 percent per second, so a gap of 5 adds 0.2 and a gap of
                // 40 adds 0.8 in a 0.02 s frame.
                visiblePercentage += Mathf.Clamp(realPercentage - visiblePercentage, 10, Mathf.Infinity) * Time.deltaTime;
            }
            Text.text = visiblePercentage.ToString("0") + "%";

            LoadingBar.value = visiblePercentage / 100;

            yield return null;
        }

        Text.text = "Loading...";
        yield return new WaitForSeconds(1);
        // Only now can the loaded scene replace the current one.
        op.allowSceneActivation = true;
    }

    #endregion



    #region LoadWithoutAnimation
    IEnumerator ChangeSceneAsyncNoAnimation()
    {
        AsyncOperation op = SceneManager.LoadSceneAsync(1);
        op.allowSceneActivation = false;

        float percentage = 0f;

        yield return new WaitForSeconds(1);

        while (percentage < 100)
        {
            // Without smoothing, the loop ends as soon as the reported progress reaches 0.9.
            percentage = (float)(op.progress / 0.9 * 100);

            Text.text = percentage.ToString("0") + "%";

            LoadingBar.value = percentage / 100;

            yield return null;
        }

        Text.text = "Loading...";
        yield return new WaitForSeconds(1);
        op.allowSceneActivation = true;
    }
    #endregion
}
