/*
 * Shows a line of text for each page change the navigator reports, once when it starts and once
 * when it finishes; a null new page means the old page is being closed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Menu;

public class Example_Navigator : MonoBehaviour
{
	public Navigator navigator;

	public Text text;

	public void OnExchange(IPage oldPage, IPage newPage)
	{
		if(text != null)
		{
			if(newPage != null)
			{
				text.text = string.Format("From {0} to the {1}!", oldPage.name, newPage.name);
			}
			else
			{
				text.text = string.Format("Close {0}!", oldPage.name);
			}
		}
	}

	public void OnExchangeFinished(IPage oldPage, IPage newPage)
	{
		if(text != null)
		{
			if(newPage != null)
			{
				text.text = string.Format("From {0} to the {1} finished!", oldPage.name, newPage.name);
			}
			else
			{
				text.text = string.Format("Close {0} finished!", oldPage.name);
			}
		}
	}
}
