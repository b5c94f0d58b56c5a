/*
 * Shows a fill by setting the image's width to fullWidth times amount and keeping its height:
 * fullWidth 200 and amount 0.25 give a width of 50.
 */
using UnityEngine;
using UnityEngine.UI;

public class FilledHorizontalImgBar {
    private Image _image;
    private float _fullWidth;

    public FilledHorizontalImgBar(Image image, float fullWidth) {
        _image = image;
        _fullWidth = fullWidth;
    }

    public void SetFillAmount(float amount) {
        RectTransform rectTransform = _image.rectTransform;
        rectTransform.sizeDelta = new Vector2(_fullWidth * amount, rectTransform.sizeDelta.y);
    }
}
