/*
 * Login options: custom id, Google Play, or Game Center.
 */
namespace Briletec {
    public enum LoginMethod { CustomId, GooglePlay, GameCenter }
}
