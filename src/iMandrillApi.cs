/// <summary>
/// Told by MandrillApi whether the mail went out.
/// </summary>
public interface iMandrillApi
{
	void finishMail(bool success);
}
