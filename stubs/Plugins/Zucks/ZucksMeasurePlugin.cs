// Stands in for the Zucks conversion measurement plugin: it reports the conversion it would send.
using UnityEngine;

public static class ZucksMeasurePlugin {
	public static void setConversionWithcode (string code, string eventCode) {
		Engine.Report("ad: conversion " + code + " " + eventCode);
	}
}
