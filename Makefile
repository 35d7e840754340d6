REFS = -r:System.Windows.Forms -r:System.Drawing

test:
	mkdir -p bin
	mcs -sdk:4.8 -t:library $(REFS) -out:bin/DeviceView.dll -recurse:'src/*.cs' -recurse:'stubs/*.cs'
	mcs -sdk:4.8 $(REFS) -r:bin/DeviceView.dll -out:bin/Tests.exe tests/*.cs
	xvfb-run -a mono bin/Tests.exe
