/*
 * Puts the message in TxtMessage and shows the dialog as its panel's last sibling.
 */
using UnityEngine.UI;

public class InformDialog : BaseDialog<InformDialog> {
    public void ShowInformOnly(string message) {
        PanelTran.Find("TxtMessage").GetComponent<Text>().text = message;
        Show(true);
    }
}
