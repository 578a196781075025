/*
 * A board item of type Item_Artifact that fills an L-shaped footprint of three cells.
 */
namespace Briletec
{
    public class ArtifactLevelItem : BasicLevelItem
    {
        public ArtifactLevelItem()
        {
            this.Type = LevelItemType.Item_Artifact;
            this.shape = new int[,] { { 1, 1 }, { 1, 0 } };
        }
    }
}
