/// <summary>
/// 一条垃圾数据。Type 为 RubbishType 的枚举名，Texture 为 Resources/items/ 下的图片名。
/// </summary>
[System.Serializable]
public class RubbishDefData
{
    public int Id;
    public string Name;
    public string Type;
    public string Desc;
    public string Texture;
}
