/*
 * Plain inspector data: an area's number and whether it is unlocked.
 */
using UnityEngine;

public class Area : MonoBehaviour
{
	public int areaId;//stageを納めるエリアの番号
	public bool isliberated;//解放されたか。ステージ選択画面で反映されているか


}
