/*
 * Fills a prop tips panel from a PropInfo; a panel without a count label skips the count, which is
 * built by putting two score-and-date pairs from the table's iPlayerTotalIntegrals into the
 * propNum template.
 */
using UnityEngine;

public class PropTips : MonoBehaviour 
{
	public UILabel nameLabel;
	public UILabel numLabel;
	public UILabel describeLabel;
	public UILabel sourceLabel;

	public void Init(PropInfo propInfo)
	{
		nameLabel.text = propInfo.propName;

		if (numLabel != null)
		{
			SetNumLabel(propInfo.propNum);
		}

		describeLabel.text = propInfo.propDescribe;
		sourceLabel.text = propInfo.propSource;
	}

	private void SetNumLabel(string propNum)
	{
		numLabel.text = MessageConstant.Assignment(propNum, 
		                                           GetIntegral(GameInfo.GetInstance().m_TableItem.iPlayerTotalIntegrals[0,0],GameInfo.GetInstance ().m_TableItem.iPlayerTotalIntegrals[1,0]),
		                                           TimeUtil.GetLongDateByYearSecond(2,GameInfo.GetInstance ().m_TableItem.iPlayerTotalIntegrals[0,1]),
		                                           GetIntegral(GameInfo.GetInstance().m_TableItem.iPlayerTotalIntegrals[1,0],GameInfo.GetInstance ().m_TableItem.iPlayerTotalIntegrals[0,0]),
		                                           TimeUtil.GetLongDateByYearSecond(1,GameInfo.GetInstance ().m_TableItem.iPlayerTotalIntegrals[1,1]));
	}

	/// <summary>
	/// Pads iIntegral1 with one space plus one per digit it lacks against iIntegral2 so both values
	/// take equal width: 42 against 1500 gives "42" and three spaces; a larger first value gets
	/// just one space.
	/// </summary>
	private string GetIntegral(int iIntegral1,int iIntegral2)
	{
		string text = iIntegral1+" ";
		if(iIntegral1>iIntegral2)
		{
			return text;
		}

		for(int i=0;i<iIntegral2.ToString().Length-iIntegral1.ToString().Length;i++)
		{
			text+=" ";
		}

		return text;
	}
}
