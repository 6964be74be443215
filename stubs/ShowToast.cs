// Stand-in for the Android toast plug-in: prints "toast: TEXT".
using UnityEngine;

public class ShowToast : MonoBehaviour
{
	public void showToastOnUiThread(string text)
	{
		System.Console.WriteLine("toast: " + text);
	}
}
