// Stand-in for the publisher's SDK bridge (channel, ads, store, tasks): ads and billing are not rebuilt.
// It shows no video and takes no order unless a test says so, and prints one line for each call.
using System;
using UnityEngine;

public class Constant
{
    public enum GameStates { IS_PAUSED }

    public static Constant instance = new Constant();

    public string channel = "none";
    public GameStates? state;
    public bool videoReady, ordersOpen;
    public int videoRequests, taskUpdates;
    public string task;

    public string getChannel() => channel;

    public void exit()
    {
        Console.WriteLine("Constant.exit " + channel);
        Application.Quit();
    }

    public void changeState(GameStates gameState)
    {
        Console.WriteLine("Constant.changeState " + gameState);
        state = gameState;
    }

    public bool getReward()
    {
        Console.WriteLine("Constant.getReward " + videoReady);
        return videoReady;
    }

    public void openVideo(int place)
    {
        Console.WriteLine("Constant.openVideo " + place);
        videoRequests++;
    }

    public bool getOrder()
    {
        Console.WriteLine("Constant.getOrder " + ordersOpen);
        return ordersOpen;
    }

    public void setTask(string name)
    {
        Console.WriteLine("Constant.setTask " + name);
        task = name;
    }

    public void updateTask()
    {
        Console.WriteLine("Constant.updateTask " + task);
        taskUpdates++;
    }
}
