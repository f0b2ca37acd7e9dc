/// <summary>
/// Login queue response shape, adding ret, pos, seg_id, token and wait_time to HeaderData.
/// </summary>
public class LoginQueue : HeaderData{
    public int ret;
    public int pos;
    public string seg_id;
    public string token;
    public int wait_time;
}
