/*
 * Pairs a string tag with a parameterless callback to run for it.
 */
using System;

public class SocialAction {
    public string Tag;
    public Action Action;
}
