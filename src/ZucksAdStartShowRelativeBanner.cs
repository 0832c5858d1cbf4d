/*
 * Shows the inherited banner with ShowRelative when this component starts and hides it when the
 * component is destroyed.
 */
using UnityEngine;

/// <summary>
/// Zucksアドプラグインの使用例を表すスクリプト
/// </summary>
public class ZucksAdStartShowRelativeBanner : ZucksAdNetworkBanner {
    void Start()
    {

        // シーンのロード後に一度だけこのメソッドが呼ばれるので
        // ここでバナーの表示を行います。
        base.ShowRelative();
    }

    void OnDestroy()
    {

        // シーンのアンロード時には、バナーの表示を削除しましょう。
        base.Hide();
    }
}
