/*
 * Shows the inherited banner when this component starts and hides it when the component is
 * destroyed.
 */
using UnityEngine;

/// <summary>
/// Zucksアドプラグインの使用例を表すスクリプト
/// </summary>
public class ZucksAdStartShowBanner : ZucksAdNetworkBanner {
    void Start() {

        // シーンのロード後に一度だけこのメソッドが呼ばれるので
        // ここでバナーの表示を行います。
        base.Show();
    }

    void OnDestroy() {

        // シーンのアンロード時には、バナーの表示を削除しましょう。
        base.Hide();
    }
}
