/*
 * Carries which currency ran out, which picks the popup's icon, title text and shop source.
 */
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Briletec
{
	public class OutOfCurrencyPopupProperties : IPopupProperties
	{
	    public readonly CurrencyType MissingCurrencyType;

		public OutOfCurrencyPopupProperties(CurrencyType missingCurrencyType)
		{
		    MissingCurrencyType = missingCurrencyType;
		}
	}
}
