/*
 * Holds the gacha rate entries that the rate list modal receives as options.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Model;
public class ModalGachaRateListOptions : ModalBaseOptions
{
    public List<Gacha_Gacha_Info_Rate_TableJson> rateList;
}
