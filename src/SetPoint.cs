/*
 * Only marks a scene object with a pointName string; Start does nothing.
 */
using UnityEngine;

public class SetPoint : MonoBehaviour
{
    //放在特定位置里面，创建空物体，命名
    //获取这个脚本，挂载到Combiner上面，增加一个Transform，把这个物体放到上面
    //这样如果出现新的位置时，直接在editor改变位置不需要改代码

    public string pointName;

    void Start()
    {
       
    }
}
