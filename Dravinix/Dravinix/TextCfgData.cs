/*
 * Base for configs loaded from raw text: LoadConfig stores the text and calls the subclass's Load
 * only when the text differs from the last text loaded.
 */
namespace Dravinix
{
	public abstract class TextCfgData : ITextCfgData
	{
		public abstract string ConfigFileName { get; }

		public string CfgDataContent { get; private set; }

		protected TextCfgData()
		{
		}

		public void LoadConfig(string cfgDataContent)
		{
			if (CfgDataContent != cfgDataContent)
			{
				CfgDataContent = cfgDataContent;
				Load(CfgDataContent);
			}
		}

		protected abstract void Load(string cfgDataContent);
	}
}
