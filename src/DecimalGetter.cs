/*
 * Shows a numeric input panel and polls, every 0.4 seconds, the text its TextSetter holds; once
 * the text is non-empty it logs the text, hides the panel and logs the parsed number. Init must
 * run before Get.
 */
using System.Collections;
using UnityEngine;

public static class DecimalGetter
{
    private static TextSetter textSetter;
    private static GameObject InputDecimalobj;

    public static void Init()
    {
        InputDecimalobj = GameObject.FindGameObjectWithTag("InputDecimal");
        textSetter = InputDecimalobj.GetComponent<TextSetter>();
        InputDecimalobj.SetActive(false);
    }

    private static IEnumerator Waiter()
    {
        while (textSetter.text == "")
        {
            Debug.Log(-1);
            yield return new WaitForSeconds(0.4f);
        }
        Debug.Log(textSetter.text);
        InputDecimalobj.SetActive(false);
        Debug.Log(double.Parse(textSetter.text));
    }

    public static double Get()
    {
        InputDecimalobj.SetActive(true);
        textSetter.StartChildCoroutine(Waiter());
        return 1;
    }
}
