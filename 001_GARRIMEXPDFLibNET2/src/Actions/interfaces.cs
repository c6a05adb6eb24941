/*
 * Declares the action contracts. IAction supplies a type tag and an Execute call that reports
 * success as a bool, and most of the other interfaces extend it with the settings of one action
 * kind: go-to destinations, embedded or remote targets, launch parameters, movie and rendition
 * operations, named actions, form reset, layer group state and sound. Kinds that carry a payload
 * move it through GetData and SetData on a Stream. Kinds that act on a set of objects hand back a
 * list of annotations, fields or layer groups instead of taking one as a property.
 */
using System;
using System.IO;


namespace SX_PDF_LIB_NET
{
    public interface IAction
    {
        PDF_ACTION_TYPE Type {get;}     
        bool Execute();
    }

    public interface IActionGoto : IAction
    {
        PDF_LinkDestPage Destination { set; get; }
    }

    public interface IActionGotoE : IAction
    {
        string FileName { get; set; }
        PDF_LinkDestPage Destination { set; get; }
        void GetData(Stream pData);
        void SetData(Stream pData);
    }


    public interface IActionGotoR : IAction
    {
        string Path { get; set; }
        PDF_LinkDestPage Destination { set; get; }
    }

    public interface IActionHide : IAction
    {
        bool Hide { get; set; }
        IAnnotationsList GetList();
    }


    public interface IActionImportData : IAction
    {
        string FilePath { get; set; }
        void GetData(Stream pData);
        void SetData(Stream pData);
    }

    public interface IActionJS
    {
        string Script { get; set; }
    }

    public interface IActionLaunch : IAction
    {
        string FilePath {get; set;}
        string DefaultDir { get; set; }
        string Params { get; set; }
        bool NewWindow { get; set; }
    }

    public interface IActionMovie : IAction
    {
        string Title { get; set; }
        PDF_MOVIE_OPERATION Operation { get; set; }
    }

    public interface IActionNamed : IAction
    {
        string Name { get; set; }
    }

    public interface IActionRendition: IAction
    {
        int Operation {get; set;}
        string Script { get; set; }
    }


    public interface IActionResetForm : IAction
    {
        bool Exclude {get; set;}
        IFieldsList GetList();
    }

    /// <summary>
    /// Three separate lists are exposed, one for each target state, rather than one list with a
    /// state stored per entry.
    /// </summary>
    public interface IActionSetLayerGroupState : IAction
    {
        ILayerGroupsList GetOnList();
        ILayerGroupsList GetOffList();
        ILayerGroupsList GetToggleList();        
    }

    /// <summary>
    /// The volume and the synchronous, repeat and mix flags are properties, while the sample data
    /// itself goes through the stream parameters of GetData and SetData.
    /// </summary>
    public interface IActionSound : IAction
    {
        double Volume { get; set; }
        bool Synchronous { get; set; }
        bool Repeat { get; set; }
        bool Mix { get; set; }
        void GetData(Stream pWavStream);
        void SetData(Stream pWavStream);
    }


  


}
